/// <summary>
/// One id for every product sold for real money: its value is the id of its kind (BasicOfferId,
/// BasicDisposableOfferId, HotOfferId, SubscriptionId, DisposableOfferId, LimitedOfferId), so the
/// dialogs cast between them.
/// </summary>
public enum ProductId : short
{
    PI_DEFAULT = 0,
    PI_BASIC_2 = 2,
    PI_BASIC_3,
    PI_BASIC_4,
    PI_BASIC_5,
    PI_BASIC_6,
    PI_BASIC_DISPOSABLE_2 = 0x66,
    PI_BASIC_DISPOSABLE_3,
    PI_BASIC_DISPOSABLE_4,
    PI_BASIC_DISPOSABLE_5,
    PI_BASIC_DISPOSABLE_6,
    PI_HOT_CHEAP_1 = 1001,
    PI_HOT_CHEAP_2,
    PI_HOT_CHEAP_3,
    PI_HOT_CHEAP_4,
    PI_HOT_EXPENSIVE_1 = 1101,
    PI_HOT_EXPENSIVE_2,
    PI_HOT_EXPENSIVE_3,
    PI_HOT_EXPENSIVE_4,
    PI_SUBSCRIPTION_1 = 2001,
    PI_SUBSCRIPTION_HOT_1 = 2101,
    PI_SUBSCRIPTION_HOT_2,
    PI_SUBSCRIPTION_HOT_3,
    PI_SUBSCRIPTION_HOT_4,
    PI_DISPOSABLE_1 = 3001,
    PI_DISPOSABLE_2,
    PI_DISPOSABLE_3,
    PI_LIMITED_1 = 4001,
    PI_LIMITED_2,
    PI_LIMITED_3,
}
