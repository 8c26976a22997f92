/// <summary>
/// A mission's battle.
/// </summary>
public class BattleMission : BattleBase
{
    public MissionId mission_id;
}
