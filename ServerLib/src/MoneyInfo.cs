/// <summary>
/// The viewer's gold and crystals (THE_MONEY).
/// </summary>
public class MoneyInfo
{
    public long gold;
    public long crystals;

    public void fromBytes(MyBinaryReader bytes)
    {
        gold = bytes.ReadInt64();
        crystals = bytes.ReadInt64();
    }

    public long gold_money { get { return gold; } }
    public long crystal_money { get { return crystals; } }
}
