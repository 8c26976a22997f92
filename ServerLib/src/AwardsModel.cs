using System.Collections.Generic;

/// <summary>
/// The awards' levels (ALL_STATIC_DATA) and getting them (GET_AWARDS) once done, one level after another.
/// </summary>
public static class AwardsModel
{
    static readonly Dictionary<int, AwardStaticInfo> static_infos = new Dictionary<int, AwardStaticInfo>();

    /// <summary>
    /// A byte count, then each level (AwardStaticInfo.fromBytes).
    /// </summary>
    public static void staticInfosFromBytes(MyBinaryReader bytes)
    {
        for (int i = bytes.ReadByte(); i > 0; i--) { AwardStaticInfo asi = new AwardStaticInfo(); asi.fromBytes(bytes); static_infos[(int)asi.award_id * 256 + asi.level] = asi; }
    }

    public static AwardStaticInfo getAwardStaticInfo(AwardId award_id, byte level)
    {
        AwardStaticInfo asi;
        static_infos.TryGetValue((int)award_id * 256 + level, out asi);
        return asi;
    }

    public static bool canGetAward(AwardId award_id, byte level)
    {
        AwardsInfo awards_info = GlobalCache.p_viewer.awards_info;
        return level == awards_info.awardLevelGot(award_id) + 1 && level <= awards_info.awardLevelDone(award_id);
    }

    /// <summary>
    /// The next level of each task whose award can be got.
    /// </summary>
    public static List<AwardIdAndLevel> doneAwards()
    {
        return GlobalCache.p_viewer.awards_info.allDoneTasks().ConvertAll(ai => new AwardIdAndLevel(ai.award_id, ai.smallestDoneLevelButNotGot()));
    }

    public static List<AwardIdAndLevel> filterAwardsByCanGet(List<AwardIdAndLevel> awards)
    {
        return awards.FindAll(a => canGetAward(a.award_id, a.level));
    }

    /// <summary>
    /// A byte count, then each award's id and level (bytes); nothing is sent for none.
    /// </summary>
    public static bool getAwards(AwardIdAndLevel[] awards)
    {
        if (awards.Length == 0)
            return false;
        ByteArray bytes = new ByteArray();
        bytes.writeByte((byte)awards.Length);
        foreach (AwardIdAndLevel a in awards) { bytes.writeByte((byte)a.award_id); bytes.writeByte(a.level); }
        return Send.call(CommandFromClient.GET_AWARDS, bytes);
    }

    public static bool getAward(AwardId award_id, byte award_level)
    {
        return getAwards(new[] { new AwardIdAndLevel(award_id, award_level) });
    }
}
