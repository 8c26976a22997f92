/// <summary>
/// The heroes of a brigade, one per UnitPos.
/// </summary>
public class BrigadeSet
{
    private BarrackItemId[] barrack_ids = new BarrackItemId[(int)UnitPos.POS_N5 + 1];

    public BarrackItemId[] asArray()
    {
        return (BarrackItemId[])barrack_ids.Clone();
    }

    public void setBrigade(BrigadeSet brigade_set)
    {
        barrack_ids = brigade_set.asArray();
    }

    /// <summary>
    /// A byte count, then each position's Int16 barrack item id.
    /// </summary>
    public void toBytes(ref ByteArray bytes)
    {
        bytes.writeByte((byte)barrack_ids.Length);
        foreach (BarrackItemId id in barrack_ids)
            bytes.writeShort((short)id);
    }
}
