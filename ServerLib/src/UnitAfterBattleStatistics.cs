/// <summary>
/// What a unit did in a battle (BATTLE_FINISHED): damage made and received (Int32 each).
/// </summary>
public class UnitAfterBattleStatistics
{
    public int damage_made;
    public int damage_received;

    public void fromBytes(MyBinaryReader bytes)
    {
        damage_made = bytes.ReadInt32();
        damage_received = bytes.ReadInt32();
    }
}
