// Stand-in for the game's server: the shop's part: the viewer's VIP, the bank's offers and
// subscriptions, payments, chests and shop items. A payment completes only with the app store's paid
// receipt (PROCESS_PAYMENT after INITIATE_PAYMENT, checked with AppStore.verify).
using System;
using System.Collections.Generic;
using System.Linq;

public partial class ClientConnection
{
    const ulong DECISECONDS_PER_MINUTE = 600;

    // Times counted from the stand-in's start (MyTime.curTime units); the state file gives minutes.
    static readonly ulong shop_start = MyTime.curTime;
    static readonly Dictionary<ushort, ulong> subscription_ends = Program.state.shop.subscription_days_left
        .ToDictionary(kv => ushort.Parse(kv.Key), kv => shop_start + (ulong)kv.Value * 24 * 60 * DECISECONDS_PER_MINUTE);
    static ulong next_free_gold = minutesFromStart(Program.state.shop.chests.free_gold_minutes);
    static ulong next_free_crystal = minutesFromStart(Program.state.shop.chests.free_crystal_minutes);
    static ulong next_free_gem = minutesFromStart(Program.state.shop.chests.free_gem_minutes);
    static ulong next_gold_reset = nextGoldReset();

    short pending_payment;

    ShopState shop { get { return Program.state.shop; } }

    static ulong minutesFromStart(int minutes) { return shop_start + (ulong)minutes * DECISECONDS_PER_MINUTE; }

    // The nearest of the three reset hours.
    static ulong nextGoldReset()
    {
        return new[] { ChestPrizeConsts.GOLD_CHEST_PRIZE_RESET_TIME_1, ChestPrizeConsts.GOLD_CHEST_PRIZE_RESET_TIME_2, ChestPrizeConsts.GOLD_CHEST_PRIZE_RESET_TIME_3 }
            .Select(h => MyTime.curTime + (ulong)(MyTime.timeToNext_DateTime(MyTime.timeOfNext_HourOfDay(h)).Ticks / (TimeSpan.TicksPerSecond / 10))).Min();
    }

    partial void addShopHandlers()
    {
        handlers[(int)CommandFromClient.INITIATE_PAYMENT] = onInitiatePayment;
        handlers[(int)CommandFromClient.PROCESS_PAYMENT] = onProcessPayment;
        handlers[(int)CommandFromClient.LIMITED_OFFER_SHOWN] = onLimitedOfferShown;
        handlers[(int)CommandFromClient.BUY_CHEST_PRIZES] = onBuyChestPrizes;
        handlers[(int)CommandFromClient.SHOP_BUY_ITEM] = onShopBuyItem;
    }

    partial void sendShopData()
    {
        sendVip();
        sendOffers();
        sendSubscriptions();
        sendChestPrizeInfo();
    }

    void sendVip()
    {
        var data = new ByteArray();
        data.writeByte(shop.vip_level); data.writeInt(shop.vip_points);
        data.writeByte((byte)shop.vip_levels.Count);
        foreach (var l in shop.vip_levels) { data.writeInt(l.points); data.writeByte(l.crystal_chests); data.writeByte(l.gem_chests); data.writeByte(l.crystal_bonus); }
        send((ushort)CommandFromServer.THE_VIP, data);
    }

    void sendOffers()
    {
        var data = new ByteArray();
        data.writeUnsignedShort((ushort)shop.products.Count);
        foreach (var p in shop.products)
        {
            data.writeShort(p.id); data.writeFloat(p.usd); data.writeInt(p.crystals); data.writeInt(p.gold);
            data.writeByte((byte)p.heroes.Count);
            foreach (ushort h in p.heroes) data.writeUnsignedShort(h);
        }
        data.writeByte((byte)shop.bought.Count);
        foreach (short id in shop.bought) data.writeShort(id);
        data.writeUnsignedLong(minutesFromStart(shop.hot_cheap_minutes));
        data.writeUnsignedLong(minutesFromStart(shop.hot_expensive_minutes));
        data.writeUnsignedLong(minutesFromStart(shop.hot_subscription_minutes));
        data.writeUnsignedShort(shop.limited_offer);
        data.writeUnsignedLong(minutesFromStart(shop.limited_offer_minutes));
        data.writeBool(shop.limited_offer_shown);
        send((ushort)CommandFromServer.OFFERS, data);
    }

    void sendSubscriptions()
    {
        var data = new ByteArray();
        data.writeByte((byte)subscription_ends.Count);
        foreach (var s in subscription_ends) { data.writeUnsignedShort(s.Key); data.writeUnsignedLong(s.Value); }
        send((ushort)CommandFromServer.SUBSCRIPTIONS, data);
    }

    void sendChestPrizeInfo()
    {
        var c = shop.chests;
        if (MyTime.curTime >= next_gold_reset) { c.free_gold_used = 0; next_gold_reset = nextGoldReset(); }
        var data = new ByteArray();
        data.writeByte(c.free_gold_used);
        data.writeUnsignedLong(next_free_gold); data.writeUnsignedLong(next_free_crystal); data.writeUnsignedLong(next_free_gem);
        data.writeUnsignedLong(next_gold_reset);
        data.writeByte(c.crystal_bought); data.writeByte(c.gem_bought);
        send((ushort)CommandFromServer.CHEST_PRIZE_INFO, data);
    }

    // Body: short product. A product of the catalogue that is not a bought one-time offer is started.
    void onInitiatePayment(byte[] body)
    {
        short id = new MyBinaryReader(body).ReadInt16();
        var type = BankModel.productType((ProductId)id);
        bool one_time = type != ProductType.BASIC_OFFER && type != ProductType.SUBSCRIPTION && type != ProductType.SUBSCRIPTION_HOT;
        if (shop.products.All(p => p.id != id) || (one_time && shop.bought.Contains(id))) return;
        pending_payment = id;
        var data = new ByteArray();
        data.writeShort(id);
        send((ushort)CommandFromServer.PAYMENT_INITIATED, data);
    }

    // Body: the store's purchase id, receipt and signature. Without a started payment and a receipt
    // the store gave for a payment nothing is given.
    void onProcessPayment(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        string purchase_id = reader.ReadString(), json = reader.ReadString(), signature = reader.ReadString();
        if (pending_payment == 0 || !AppStore.verify(purchase_id, json, signature))
        {
            log("payment {0} not completed: no paid receipt of the store", purchase_id);
            return;
        }
        short id = pending_payment;
        pending_payment = 0;
        var product = shop.products.Find(p => p.id == id);
        var type = BankModel.productType((ProductId)id);
        int crystals = product.crystals;
        if (type == ProductType.LIMITED_OFFER) crystals += crystals * shop.vip_levels[shop.vip_level].crystal_bonus / 100;
        Program.state.viewer.crystals += crystals;
        Program.state.viewer.gold += product.gold;
        if (type == ProductType.SUBSCRIPTION || type == ProductType.SUBSCRIPTION_HOT)
            subscription_ends[(ushort)id] = MyTime.curTime + (ulong)shop.subscription_days * 24 * 60 * DECISECONDS_PER_MINUTE;
        else if (type != ProductType.BASIC_OFFER)
            shop.bought.Add(id);
        shop.vip_points += BankModel.vipPoints(product.usd);
        byte old_level = shop.vip_level;
        while (shop.vip_level + 1 < shop.vip_levels.Count && shop.vip_points >= shop.vip_levels[shop.vip_level + 1].points) shop.vip_level++;
        sendMoney();
        sendVip();
        sendOffers();
        sendSubscriptions();
        var data = new ByteArray();
        data.writeShort(id); data.writeBool(shop.vip_level != old_level);
        send((ushort)CommandFromServer.PAYMENT_COMPLETED, data);
    }

    void onLimitedOfferShown(byte[] body)
    {
        shop.limited_offer_shown = true;
        sendOffers();
    }

    // Body: byte ChestPrizeType. A free chest needs its chance, a bought one the money and, for
    // crystal and gem chests, the VIP level's chests left today.
    void onBuyChestPrizes(byte[] body)
    {
        var type = (ChestPrizeType)body[0];
        var c = shop.chests;
        var viewer = Program.state.viewer;
        var vip = shop.vip_levels[shop.vip_level];
        ulong now = MyTime.curTime;
        switch (type)
        {
            case ChestPrizeType.CHEST_PRIZE_FREE_GOLD:
                if (c.free_gold_used >= ChestPrizeConsts.MAX_FREE_GOLD_CHEST_PRIZES || next_free_gold > now) return;
                c.free_gold_used++;
                next_free_gold = now + ChestPrizeConsts.GOLD_CHEST_DELAY * 10UL;
                break;
            case ChestPrizeType.CHEST_PRIZE_ONE_GOLD:
                if (viewer.gold < ChestPrizeConsts.PRICE_OF_GOLD_CHESTS_1) return;
                viewer.gold -= ChestPrizeConsts.PRICE_OF_GOLD_CHESTS_1;
                break;
            case ChestPrizeType.CHEST_PRIZE_FREE_CRYSTAL:
                if (next_free_crystal > now) return;
                next_free_crystal = now + ChestPrizeConsts.CRYSTAL_CHEST_DELAY * 10UL;
                break;
            case ChestPrizeType.CHEST_PRIZE_FREE_GEM:
                if (next_free_gem > now) return;
                next_free_gem = now + ChestPrizeConsts.GEM_CHEST_DELAY * 10UL;
                break;
            case ChestPrizeType.CHEST_PRIZE_ONE_CRYSTAL:
            case ChestPrizeType.CHEST_PRIZE_LEFTOVERS_CRYSTAL:
            {
                int left = vip.crystal_chests - c.crystal_bought;
                int count = type == ChestPrizeType.CHEST_PRIZE_ONE_CRYSTAL ? ChestPrizeConsts.CHESTS_COUNT_1 : left;
                if (count <= 0 || left < count || viewer.crystals < ChestPrizeConsts.PRICE_OF_CRYSTAL_CHESTS_1) return;
                viewer.crystals -= ChestPrizeConsts.PRICE_OF_CRYSTAL_CHESTS_1;
                c.crystal_bought += (byte)count;
                break;
            }
            case ChestPrizeType.CHEST_PRIZE_ONE_GEM:
            case ChestPrizeType.CHEST_PRIZE_LEFTOVERS_GEM:
            {
                int left = vip.gem_chests - c.gem_bought;
                int count = type == ChestPrizeType.CHEST_PRIZE_ONE_GEM ? ChestPrizeConsts.CHESTS_COUNT_1 : left;
                if (count <= 0 || left < count || viewer.level < 10 || viewer.crystals < ChestPrizeConsts.PRICE_OF_GEM_CHESTS_1) return;
                viewer.crystals -= ChestPrizeConsts.PRICE_OF_GEM_CHESTS_1;
                c.gem_bought += (byte)count;
                break;
            }
            default:
                return;
        }
        sendMoney();
        sendChestPrizeInfo();
    }

    // Body: short item, int unit, byte flags (2: paid in gold). The item's price from the state file.
    void onShopBuyItem(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        short item = reader.ReadInt16();
        reader.ReadInt32();
        bool for_gold = (reader.ReadByte() & 2) != 0;
        int price;
        if (!shop.shop_item_prices.TryGetValue(item.ToString(), out price)) return;
        var viewer = Program.state.viewer;
        if ((for_gold ? viewer.gold : viewer.crystals) < price) return;
        if (for_gold) viewer.gold -= price; else viewer.crystals -= price;
        sendMoney();
    }
}
