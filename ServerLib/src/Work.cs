/// <summary>
/// One work of the workshop: stones of a type worked until done_time (MyTime.curTime units).
/// </summary>
public class Work
{
    public int work_id;
    public StoneType stone_type;
    public byte stones_count;
    public ulong done_time;

    public void fromBytes(MyBinaryReader bytes)
    {
        work_id = bytes.ReadInt32();
        stone_type = (StoneType)bytes.ReadByte();
        stones_count = bytes.ReadByte();
        done_time = bytes.ReadUInt64();
    }

    public bool isDone
    {
        get { return done_time <= MyTime.curTime; }
    }

    public float secondsToDone()
    {
        return isDone ? 0f : MyTime.secondsFromCurTimeToNextCurTime(done_time);
    }
}
