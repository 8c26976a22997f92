/// <summary>
/// The viewer's stones, a count per stone type (THE_STONES).
/// </summary>
public class StonesInfo
{
    public int[] stones = new int[8];

    public void fromBytes(MyBinaryReader bytes)
    {
        for (int i = 0; i < stones.Length; ++i)
            stones[i] = bytes.ReadInt32();
    }

    public int getStoneCount(StoneType stone_type)
    {
        return stones[(int)stone_type];
    }
}
