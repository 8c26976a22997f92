/// <summary>
/// An enemy of a mission: its hero, place and level.
/// </summary>
public class MissionUnit
{
    public BarrackItemId barrack_item_id;
    public UnitPos unitPos;
    public short level;
}
