/// <summary>
/// What the VIP levels allow.
/// </summary>
public static class VipModel
{
    // Per VIP level (THE_VIP) the points it needs, the crystal and gem chests
    // it allows a day and its crystal bonus in percent.
    public static System.Collections.Generic.List<int> points_for_level = new System.Collections.Generic.List<int>();
    public static System.Collections.Generic.List<int> crystal_chests_per_day = new System.Collections.Generic.List<int>();
    public static System.Collections.Generic.List<int> gem_chests_per_day = new System.Collections.Generic.List<int>();
    public static System.Collections.Generic.List<int> crystal_bonus_percent = new System.Collections.Generic.List<int>();

    /// <summary>
    /// The first purchase of skill points a day needs no VIP; each more needs one VIP level.
    /// </summary>
    public static byte vipLevelFor_MaxSkillPointsPurchasesPerDay(int purchases)
    {
        return (byte)(purchases - 1);
    }

    /// <summary>
    /// Byte level, int points, then a byte count of levels, each int points, byte crystal chests,
    /// byte gem chests and byte crystal bonus.
    /// </summary>
    public static void fromBytes(MyBinaryReader bytes)
    {
        VipInfo vip = GlobalCache.p_viewer.vip_info;
        vip.vip_level = bytes.ReadByte();
        vip.vip_points = bytes.ReadInt32();
        points_for_level.Clear();
        crystal_chests_per_day.Clear();
        gem_chests_per_day.Clear();
        crystal_bonus_percent.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--)
        {
            points_for_level.Add(bytes.ReadInt32());
            crystal_chests_per_day.Add(bytes.ReadByte());
            gem_chests_per_day.Add(bytes.ReadByte());
            crystal_bonus_percent.Add(bytes.ReadByte());
        }
    }

    /// <summary>
    /// The level that the viewer's points plus add_points reach (never below the current one).
    /// </summary>
    public static byte nextLevelWithPoints(int add_points, int vip_points, byte vip_level)
    {
        byte level = vip_level;
        while (level + 1 < points_for_level.Count && vip_points + add_points >= points_for_level[level + 1])
            level++;
        return level;
    }

    public static int crystalChestsLeftToday()
    {
        return System.Math.Max(0, GlobalCache.p_viewer.vip_info.maxCrystalChestsPerDay() - GlobalCache.p_viewer.chest_prize.crystal_chests_bought_today);
    }

    public static int gemChestsLeftToday()
    {
        return System.Math.Max(0, GlobalCache.p_viewer.vip_info.maxGemChestsPerDay() - GlobalCache.p_viewer.chest_prize.gem_chests_bought_today);
    }

    public static bool canBuyCrystalChestToday(int count) { return crystalChestsLeftToday() >= count; }
    public static bool canBuyGemChestToday(int count) { return gemChestsLeftToday() >= count; }

    /// <summary>
    /// The lowest level that allows this many chests a day (the highest level when none does).
    /// </summary>
    public static byte vipLevelForChests(System.Collections.Generic.List<int> chests_per_day, int chests)
    {
        int level = chests_per_day.FindIndex(c => c >= chests);
        return (byte)(level < 0 ? chests_per_day.Count - 1 : level);
    }
}
