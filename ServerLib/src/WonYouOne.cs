/// <summary>
/// One player who won over the viewer in the offline arena: who and when.
/// </summary>
public class WonYouOne
{
    public BigUid uid;
    public ulong time;

    public void fromBytes(MyBinaryReader bytes)
    {
        uid = bytes.ReadBigUid();
        time = bytes.ReadUInt64();
    }
}
