/*
 * Sends a shop purchase with the item id, the unit id and a flags byte.
 */
using System;

public class ServerShop
{
    public static bool buyItem(ShopItemId shop_item_id, MoneyType price_type, int unit_id, bool is_to_inventory)
    {

        ByteArray bytes = new ByteArray();
        bytes.writeShort((Int16)shop_item_id);
        bytes.writeInt(unit_id);
        // Bit 0 sends the item to inventory and bit 1 pays in gold, so gold into inventory gives
        // flags 3.
        Byte flags = 0;
        if (is_to_inventory)
            flags |= 1;

        if (price_type == MoneyType.MONEY_GOLD)
            flags |= 2;

        bytes.writeByte(flags);
        return Send.call(CommandFromClient.SHOP_BUY_ITEM, bytes);
    }
}
