/*
 * Encodes inventory actions for the main server, each keyed by user item or unit ids written as
 * 32-bit ints, and returns Send's result.
 */
using System;
using UnityEngine;

public static class ServerInventory
{
    public static bool buySlot(int unit_user_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        return Send.call(CommandFromClient.UNIT_INVENTORY_BUY_SLOT, bytes);
    }

    public static bool moveItem(int user_item_id, bool put_on)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(user_item_id);
        Byte flags = 0;
        if (put_on)
        {
            // Bit 0 marks putting the item on; taking it off sends flags 0.
            flags |= 1;
        }

        bytes.writeByte(flags);
        return Send.call(CommandFromClient.SHOP_MOVE_ITEM, bytes);
    }

    public static bool userItemIncLevel(int user_item_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(user_item_id);
        return Send.call(CommandFromClient.USER_ITEM_INC_LEVEL, bytes);
    }

    public static bool changeItemOwner(int user_item_id, int new_unit_owner_id)
    {
        ByteArray bytes = new ByteArray();
        // The item id comes first, then the id of the unit that receives it.
        bytes.writeInt(user_item_id);
        bytes.writeInt(new_unit_owner_id);
        return Send.call(CommandFromClient.SHOP_CHANGE_ITEM_OWNER, bytes);
    }
}
