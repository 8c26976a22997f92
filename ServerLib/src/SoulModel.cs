using System.Collections.Generic;

/// <summary>
/// The viewer's souls and what one soul adds to a stat (from the catalogue).
/// </summary>
public static class SoulModel
{
    public static Dictionary<StatsType, ushort> value_per_soul = new Dictionary<StatsType, ushort>();

    public static float getValueUperParamsPerOneSoul(StatsType stats_type)
    {
        ushort value;
        value_per_soul.TryGetValue(stats_type, out value);
        return value;
    }

    public static short soulsCount(BarrackItemId barrack_item_id)
    {
        return GlobalCache.p_viewer.soulsCount(barrack_item_id);
    }
}
