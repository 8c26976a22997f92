/// <summary>
/// One daily quest: its id and the count done today.
/// </summary>
public class DailyQuestInfo
{
    public enum DailyQuestId : byte
    {
    }

    public DailyQuestId daily_quest_id;
    public short cnt;

    public void fromBytes(MyBinaryReader bytes)
    {
        daily_quest_id = (DailyQuestId)bytes.ReadByte();
        cnt = bytes.ReadInt16();
    }
}
