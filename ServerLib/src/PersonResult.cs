/// <summary>
/// What a person got from a battle.
/// </summary>
public class PersonResult
{
    public int received_gold;
    public int received_exp;
}
