/*
 * Holds one catalogue hero read from a binary record. fromBytes fills the fields in a fixed order
 * and hands stats, battle properties and rune sets to their own readers; the accessors forward to
 * those parts.
 */
using System.Collections.Generic;

/// <summary>
/// A hero of the catalogue: cost, base stats and their growth per level, power, battle properties,
/// the rune sets of its colour levels and the souls it takes to call it.
/// </summary>
public class BarrackItem
{
    public BarrackItemId barrack_item_id;
    public int gold_cost;
    public MainStats main_stats = new MainStats();
    public MainStats level_stats = new MainStats();
    public uint power;
    public BarrackItemBattleProperties battle_properties = new BarrackItemBattleProperties();
    public RuneSetsIds rune_sets_ids = new RuneSetsIds();
    public bool can_be_bought_in_barrack;
    public byte souls_for_buy;

    /// <summary>
    /// The reads must follow the record's layout exactly: a UInt16 id, an Int32 cost, the two stat
    /// blocks, a UInt32 power, then properties, rune sets and two bytes.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        barrack_item_id = (BarrackItemId)bytes.ReadUInt16();
        gold_cost = bytes.ReadInt32();
        main_stats.fromBytes(bytes);
        level_stats.fromBytes(bytes);
        power = bytes.ReadUInt32();
        battle_properties.fromBytes(bytes);
        rune_sets_ids.fromBytes(bytes);
        // Any nonzero byte counts as true.
        can_be_bought_in_barrack = bytes.ReadByte() != 0;
        souls_for_buy = bytes.ReadByte();
    }

    /// <summary>
    /// Looks the hero up in GlobalCache, so the answer comes from whichever catalogue has been
    /// loaded.
    /// </summary>
    public static byte neededSoulsForBuy(BarrackItemId barrack_item_id)
    {
        return GlobalCache.getBarrackItem(barrack_item_id).souls_for_buy;
    }

    public NeededRunesForLevel neededRunesForLevel(byte level) { return rune_sets_ids.neededRunesForLevel(level); }
    public bool canBeBoughtInBarrack { get { return can_be_bought_in_barrack; } }
    public bool isHealer { get { return battle_properties.isHealer; } }
    public bool isMelee { get { return battle_properties.isMelee; } }
    public bool isMultiple { get { return battle_properties.isMultiple; } }
    public AttackType attackType { get { return battle_properties.attackType; } }
    public List<AttackType> unitImmunities { get { return battle_properties.unitImmunities(); } }
}
