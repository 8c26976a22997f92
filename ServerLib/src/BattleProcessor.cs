/// <summary>
/// A battle on the battle server: its units in hit order, the round and the unit whose hit it is.
/// </summary>
public class BattleProcessor
{
    public int battle_id;
    public BattleUnitsHolder units_order = new BattleUnitsHolder();
    public byte cur_round_num;
    public byte cur_unit_idx;

    /// <summary>
    /// The viewer's team, then the units (BattleUnit.fromBytes and its first state each).
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        BattleModel.viewer_team_idx = (TeamIdx)bytes.ReadByte();
        units_order.fromBytes(bytes);
    }

    public BattleUnit curUnit { get { return units_order[cur_unit_idx]; } }
}
