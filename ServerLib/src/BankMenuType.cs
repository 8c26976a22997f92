/// <summary>
/// Names bank menu categories; implicit values run from UNKNOWN at 0 up to LIMITED_OFFER at 5.
/// </summary>
public enum BankMenuType
{
	UNKNOWN,
	SUBSCRIPTION_HOT,
	HOT_OFFER_CHEAP,
	HOT_OFFER_EXPENSIVE,
	DISPOSABLE_OFFER,
	LIMITED_OFFER
}
