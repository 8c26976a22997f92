/// <summary>
/// A battle as the main server starts it (BATTLE_BASE_INFO): its id, kind and awards.
/// </summary>
public class BattleBase
{
    public int battle_id;
    public BattleType battle_type;
    public BattleAwards battle_awards = new BattleAwards();

    public bool isMission { get { return this is BattleMission; } }
}
