/// <summary>
/// What a unit got from a battle.
/// </summary>
public class UnitResult
{
    public int unit_user_id;
    public int received_exp;
}
