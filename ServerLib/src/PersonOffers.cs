using System.Collections.Generic;

/// <summary>
/// The viewer's offers (OFFERS) and subscriptions (SUBSCRIPTIONS): what is bought, until when the
/// hot offers and the limited offer are on sale, and until when each subscription runs
/// (MyTime.curTime units).
/// </summary>
public class PersonOffers
{
    public List<ProductId> bought = new List<ProductId>();
    public ulong hot_cheap_end;
    public ulong hot_expensive_end;
    public ulong hot_subscription_end;
    public LimitedOfferId limited_offer_id;
    public ulong limited_offer_end;
    public bool limited_offer_shown;
    public Dictionary<SubscriptionId, ulong> subscriptions = new Dictionary<SubscriptionId, ulong>();

    /// <summary>
    /// Byte count of bought ids (short each), the ends of the cheap and expensive hot offers and of
    /// the hot subscriptions' sale, the limited offer's ushort id, its end and whether it was shown.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        bought.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--)
            bought.Add((ProductId)bytes.ReadInt16());
        hot_cheap_end = bytes.ReadUInt64();
        hot_expensive_end = bytes.ReadUInt64();
        hot_subscription_end = bytes.ReadUInt64();
        limited_offer_id = (LimitedOfferId)bytes.ReadUInt16();
        limited_offer_end = bytes.ReadUInt64();
        limited_offer_shown = bytes.ReadBoolean();
    }

    /// <summary>
    /// Byte count, then each subscription's ushort id and end.
    /// </summary>
    public void subscriptionsFromBytes(MyBinaryReader bytes)
    {
        subscriptions.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--)
            subscriptions[(SubscriptionId)bytes.ReadUInt16()] = bytes.ReadUInt64();
    }

    public bool isBasicDisposableBought(BasicDisposableOfferId id) { return bought.Contains((ProductId)id); }
    public bool isHotOfferBought(HotOfferId id) { return bought.Contains((ProductId)id); }
    public bool isDisposableBought(DisposableOfferId id) { return bought.Contains((ProductId)id); }
    public bool isLimitedOfferBought(LimitedOfferId id) { return bought.Contains((ProductId)id); }
    public bool isLimitedOfferShown() { return limited_offer_shown; }
}
