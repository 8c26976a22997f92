using System;
using System.Collections.Generic;

/// <summary>
/// The bank's rules: the products (OFFERS) and their prices and goods, the kind of each product,
/// which offers are on sale and how long they and the subscriptions last.
/// </summary>
public static class BankModel
{
    /// <summary>
    /// One VIP point for each cent paid.
    /// </summary>
    public const int VIP_POINTS_PER_USD = 100;

    public static Dictionary<ProductId, ProductInfo> products = new Dictionary<ProductId, ProductInfo>();

    /// <summary>
    /// Ushort count of products, then each product.
    /// </summary>
    public static void productsFromBytes(MyBinaryReader bytes)
    {
        products.Clear();
        for (int i = bytes.ReadUInt16(); i > 0; i--)
        {
            ProductInfo product = new ProductInfo();
            product.fromBytes(bytes);
            products[product.product_id] = product;
        }
    }

    public static ProductInfo product(ProductId product_id)
    {
        ProductInfo product;
        products.TryGetValue(product_id, out product);
        return product ?? new ProductInfo { product_id = product_id };
    }

    public static ProductType productType(ProductId product_id)
    {
        int id = (int)product_id;
        if (id >= (int)BasicOfferId.BOI_2 && id <= (int)BasicOfferId.BOI_6) return ProductType.BASIC_OFFER;
        if (isProductBasicDisposable(product_id)) return ProductType.BASIC_DISPOSABLE_OFFER;
        if (id >= (int)HotOfferId.HOI_CHEAP_1 && id <= (int)HotOfferId.HOI_CHEAP_4) return ProductType.HOT_CHEAP_OFFER;
        if (id >= (int)HotOfferId.HOI_EXPENSIVE_1 && id <= (int)HotOfferId.HOI_EXPENSIVE_4) return ProductType.HOT_EXPENSIVE_OFFER;
        if (id == (int)SubscriptionId.SI_1) return ProductType.SUBSCRIPTION;
        if (isProductHotSubscription(product_id)) return ProductType.SUBSCRIPTION_HOT;
        if (id >= (int)DisposableOfferId.DOI_1 && id <= (int)DisposableOfferId.DOI_3) return ProductType.DISPOSABLE_OFFER;
        if (id >= (int)LimitedOfferId.LOI_1 && id <= (int)LimitedOfferId.LOI_3) return ProductType.LIMITED_OFFER;
        return ProductType.UNKNOWN;
    }

    public static bool isProductBasicDisposable(ProductId product_id)
    {
        return (int)product_id >= (int)BasicDisposableOfferId.BDOI_FIRST && (int)product_id <= (int)BasicDisposableOfferId.BDOI_LAST;
    }

    public static bool isHotSubscription(SubscriptionId id) { return id >= SubscriptionId.SI_FIRST_HOT && id <= SubscriptionId.SI_LAST_HOT; }
    public static bool isProductHotSubscription(ProductId product_id) { return isHotSubscription((SubscriptionId)product_id); }

    /// <summary>
    /// Each basic pack's one-time version is the same pack number in the 0x66 range (BOI_2 is BDOI_2).
    /// </summary>
    public static BasicDisposableOfferId getBasicDisposableByBasic(BasicOfferId id) { return BasicDisposableOfferId.BDOI_FIRST + (id - BasicOfferId.BOI_2); }
    public static BasicOfferId getBasicByBasicDisposable(BasicDisposableOfferId id) { return BasicOfferId.BOI_2 + (id - BasicDisposableOfferId.BDOI_FIRST); }

    public static float usdForBasicOffer(BasicOfferId id) { return product((ProductId)id).usd; }
    public static float usdForBasicDisposable(BasicDisposableOfferId id) { return product((ProductId)id).usd; }
    public static float usdForHotOffer(HotOfferId id) { return product((ProductId)id).usd; }
    public static float usdForDisposableOffer(DisposableOfferId id) { return product((ProductId)id).usd; }
    public static float usdForSubscription(SubscriptionId id) { return product((ProductId)id).usd; }
    public static float usdForLimited(LimitedOfferId id) { return product((ProductId)id).usd; }

    public static int vipPoints(float usd) { return (int)Math.Round(usd * VIP_POINTS_PER_USD); }

    public static int goldForLimitedOffer(LimitedOfferId id) { return product((ProductId)id).gold; }
    public static List<BarrackItemId> barrackItemIdsByLimitedOffer(LimitedOfferId id) { return product((ProductId)id).heroes; }

    /// <summary>
    /// The offer's crystals with the VIP level's crystal bonus.
    /// </summary>
    public static int allCrystalsByLimitedOffer(LimitedOfferId id, byte vip_level)
    {
        int crystals = product((ProductId)id).crystals;
        return crystals + crystals * VipModel.crystal_bonus_percent[vip_level] / 100;
    }

    static TimeSpan timeTo(ulong end) { return TimeSpan.FromSeconds(Math.Max(0f, MyTime.secondsFromCurTimeToNextCurTime(end))); }
    static PersonOffers offers { get { return GlobalCache.p_viewer.offers; } }

    public static TimeSpan timeToEndHotCheapOffers() { return timeTo(offers.hot_cheap_end); }
    public static TimeSpan timeToEndHotExpensiveOffers() { return timeTo(offers.hot_expensive_end); }
    public static TimeSpan timeToEndLimitedOffer() { return timeTo(offers.limited_offer_end); }

    public static TimeSpan timeToEndBaseSubscriptions()
    {
        ulong end;
        offers.subscriptions.TryGetValue(SubscriptionId.SI_1, out end);
        return timeTo(end);
    }

    /// <summary>
    /// The hot subscription that runs longest.
    /// </summary>
    public static TimeSpan timeToEndCurHotSubscriptions()
    {
        ulong end = 0;
        foreach (var subscription in offers.subscriptions)
            if (isHotSubscription(subscription.Key))
                end = Math.Max(end, subscription.Value);
        return timeTo(end);
    }

    /// <summary>
    /// A hot subscription counts for every hot one: one runs at a time.
    /// </summary>
    public static bool isSubscriptied(SubscriptionId id, bool is_hot_subscription)
    {
        return (is_hot_subscription ? timeToEndCurHotSubscriptions() : timeToEndBaseSubscriptions()) > TimeSpan.Zero;
    }

    public static bool canBuyHotSubscription() { return timeTo(offers.hot_subscription_end) > TimeSpan.Zero; }
    public static bool canBuyHotCheapOffers() { return timeToEndHotCheapOffers() > TimeSpan.Zero; }
    public static bool canBuyHotExpensiveOffers() { return timeToEndHotExpensiveOffers() > TimeSpan.Zero; }

    /// <summary>
    /// On sale while one of the one-time offers is not bought.
    /// </summary>
    public static bool canBuyDisposableOffers()
    {
        for (DisposableOfferId id = DisposableOfferId.DOI_1; id <= DisposableOfferId.DOI_3; id++)
            if (!offers.isDisposableBought(id))
                return true;
        return false;
    }

    /// <summary>
    /// A one-time offer, hot offer or limited offer once bought; a subscription while it runs.
    /// </summary>
    public static bool isBought(ProductId product_id)
    {
        switch (productType(product_id))
        {
            case ProductType.SUBSCRIPTION:
            case ProductType.SUBSCRIPTION_HOT:
                return isSubscriptied((SubscriptionId)product_id, isProductHotSubscription(product_id));
            case ProductType.BASIC_OFFER:
                return false;
            default:
                return offers.bought.Contains(product_id);
        }
    }

    /// <summary>
    /// Hot offers, hot subscriptions and the limited offer are on sale until their time ends.
    /// </summary>
    public static bool isOnSale(ProductId product_id)
    {
        switch (productType(product_id))
        {
            case ProductType.HOT_CHEAP_OFFER: return canBuyHotCheapOffers();
            case ProductType.HOT_EXPENSIVE_OFFER: return canBuyHotExpensiveOffers();
            case ProductType.SUBSCRIPTION_HOT: return canBuyHotSubscription();
            case ProductType.LIMITED_OFFER: return timeToEndLimitedOffer() > TimeSpan.Zero;
            default: return true;
        }
    }
}
