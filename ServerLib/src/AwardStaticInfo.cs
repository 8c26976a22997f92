using System.Collections.Generic;

/// <summary>
/// One level of an award (ALL_STATIC_DATA): the value the task needs for it and its awards.
/// </summary>
public class AwardStaticInfo
{
    public AwardId award_id;
    public byte level;
    public int need_value;
    public List<TaskAwardBase> task_awards;

    /// <summary>
    /// The award id and level (bytes), the value needed (Int32), then the awards.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        award_id = (AwardId)bytes.ReadByte();
        level = bytes.ReadByte();
        need_value = bytes.ReadInt32();
        task_awards = TaskAwardBase.listFromBytes(bytes);
    }

    public TaskAwardBase getTaskAward(int idx) { return idx < task_awards.Count ? task_awards[idx] : null; }
}
