/// <summary>
/// The viewer's state of a fight mission (ALL_VIEWER_MISSIONS, ONE_MISSION_DONE_INFO).
/// </summary>
public class FightMissionDoneInfo
{
    public FightMission fightMission = new FightMission();
    public byte stars;
    public byte view_stars;
    public short curPoints;
    public short neededPointsForCurStar;
    public ulong unitsTotalPower;
    public bool has_stars;
    public byte passed_count;

    /// <summary>
    /// Map and mission (bytes), stars and shown stars (bytes), points and points for the next star
    /// (Int16), whether it has stars, times passed, is little (bytes), the enemies' power (UInt64),
    /// then a byte count of enemies (UInt16 hero, SByte place, Int16 level).
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        fightMission.mapId = bytes.ReadByte();
        fightMission.missionId = bytes.ReadByte();
        stars = bytes.ReadByte();
        view_stars = bytes.ReadByte();
        curPoints = bytes.ReadInt16();
        neededPointsForCurStar = bytes.ReadInt16();
        has_stars = bytes.ReadByte() != 0;
        passed_count = bytes.ReadByte();
        fightMission.isLittleMission = bytes.ReadByte() != 0;
        unitsTotalPower = bytes.ReadUInt64();
        fightMission.units.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--)
            fightMission.units.Add(new MissionUnit { barrack_item_id = (BarrackItemId)bytes.ReadUInt16(), unitPos = (UnitPos)bytes.ReadSByte(), level = bytes.ReadInt16() });
    }

    public MissionId getMissionId() { return new MissionId(fightMission.mapId, fightMission.missionId); }
}
