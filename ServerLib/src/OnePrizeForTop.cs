/// <summary>
/// A prize the viewer won for a place in a top, waiting in the post.
/// </summary>
public class OnePrizeForTop
{
    public byte top_id;
    public int place;

    public void fromBytes(MyBinaryReader bytes)
    {
        top_id = bytes.ReadByte();
        place = bytes.ReadInt32();
    }
}
