/// <summary>
/// A state hook whose onDown takes a battle unit and a skill and returns a bool.
/// </summary>
public interface IStateBehaviour
{
    bool onDown(BattleUnit unit, BattleSkillBase battle_skill);
}
