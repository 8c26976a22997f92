/// <summary>
/// The kind of a product sold for real money, from the range its ProductId lies in.
/// </summary>
public enum ProductType
{
    UNKNOWN,
    BASIC_OFFER,
    BASIC_DISPOSABLE_OFFER,
    HOT_CHEAP_OFFER,
    HOT_EXPENSIVE_OFFER,
    SUBSCRIPTION,
    SUBSCRIPTION_HOT,
    DISPOSABLE_OFFER,
    LIMITED_OFFER
}
