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

    // The crusade's brigade from its heroes or ids, and read (CRUSADE_PLAYER_BRIGADE)
    // in toBytes' layout.
    public void setBrigade(BarrackItemId[] ids) { barrack_ids = (BarrackItemId[])ids.Clone(); }
    public void setBrigade(UnitHero[] uhs) { for (int i = 0; i < barrack_ids.Length; ++i) barrack_ids[i] = uhs[i] == null ? BarrackItemId.NO_HERO_ID : uhs[i].barrack_item_id; }
    public void fromBytes(MyBinaryReader bytes) { barrack_ids = new BarrackItemId[bytes.ReadByte()]; for (int i = 0; i < barrack_ids.Length; ++i) barrack_ids[i] = (BarrackItemId)bytes.ReadInt16(); }
}
