using System.Collections.Generic;

/// <summary>
/// A unit's items (a byte count, then each shop item id as UInt16) and their cooldowns (a byte each).
/// </summary>
public class BattleItemsHolder
{
    public List<ShopItemId> items = new List<ShopItemId>();
    public List<byte> cooldowns = new List<byte>();
    /// <summary>
    /// The hero's opened inventory slots and the most it can open (UNIT_ITEMS); the battle reads none.
    /// </summary>
    public byte slots_count;
    public byte max_slots_count;

    public void fromBytes(MyBinaryReader bytes)
    {
        items.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--) items.Add((ShopItemId)bytes.ReadUInt16());
        cooldowns = new List<byte>(new byte[items.Count]);
    }

    public void readCooldowns(MyBinaryReader bytes) { for (int i = 0; i < cooldowns.Count; i++) cooldowns[i] = bytes.ReadByte(); }
    public void resetCooldowns(bool set_initial) { for (int i = 0; i < cooldowns.Count; i++) cooldowns[i] = 0; }
    public void decCooldowns() { for (int i = 0; i < cooldowns.Count; i++) if (cooldowns[i] > 0) cooldowns[i]--; }

    public bool hasFreeSlots { get { return items.Count < slots_count; } }
}
