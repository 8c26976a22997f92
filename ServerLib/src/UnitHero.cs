using System.Collections.Generic;

/// <summary>
/// A hero of the viewer: level, colour level, the runes inserted for the next colour level (one bit
/// per slot), power, total stats (compact layout), the stats gained from souls, and its skills.
/// </summary>
public class UnitHero : BasicUnitData
{
    public LevelBase level = new LevelBase();
    public ColorLevel color_level = new ColorLevel();
    public byte runes_inserted;
    public ulong total_power;
    public ItemAllStats total_stats = new ItemAllStats();
    public SoulsInStats souls_in_stats = new SoulsInStats();
    public List<UnitSkill> skills = new List<UnitSkill>();
    // The energy for mission battles (UNIT_ENERGY), and its items.
    public byte energy;
    public BattleItemsHolder items_holder = new BattleItemsHolder();

    /// <summary>
    /// Skills already held are read in place, so screens holding them see the new levels.
    /// </summary>
    public new void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        level.level = bytes.ReadInt16();
        color_level.the_level = bytes.ReadByte();
        runes_inserted = bytes.ReadByte();
        total_power = bytes.ReadUInt64();
        total_stats.fromBytesCompact(bytes);
        souls_in_stats.souls_added_stats.fromBytesCompact(bytes);
        byte count = bytes.ReadByte();
        for (int i = 0; i < count; i++)
        {
            if (i == skills.Count)
                skills.Add(new UnitSkill());
            skills[i].fromBytes(bytes);
        }
    }

    public byte colorLevel { get { return color_level.the_level; } }
    public short getLevel { get { return level.level; } }
    public int unitId { get { return unit_user_id; } }
    public ItemAllStats totalStats { get { return total_stats; } }
    public ulong totalPower { get { return total_power; } }
    public BasicUnitData basic_data { get { return this; } }
}
