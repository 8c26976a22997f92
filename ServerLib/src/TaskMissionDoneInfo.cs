using System.Collections.Generic;

/// <summary>
/// A task mission (ALL_VIEWER_MISSIONS): the runes it needs, its awards, whether opened and award got.
/// </summary>
public class TaskMissionDoneInfo
{
    public byte map_id;
    public byte mission_id;
    public RuneItemId neededRuneItemId;
    public int neededCount;
    public List<TaskAwardBase> taskAwards;
    public bool is_opened;
    public bool award_got;

    /// <summary>
    /// Map and mission (bytes), the rune needed (UInt16) and its count (Int32), opened and award got
    /// (bytes), then the awards.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        map_id = bytes.ReadByte();
        mission_id = bytes.ReadByte();
        neededRuneItemId = (RuneItemId)bytes.ReadUInt16();
        neededCount = bytes.ReadInt32();
        is_opened = bytes.ReadByte() != 0;
        award_got = bytes.ReadByte() != 0;
        taskAwards = TaskAwardBase.listFromBytes(bytes);
    }

    public MissionId getMissionId() { return new MissionId(map_id, mission_id); }
    public bool hasShopItemAward { get { return taskAwards.Exists(a => a.task_award_type == TaskAwardType.TAT_SHOPITEM); } }
}
