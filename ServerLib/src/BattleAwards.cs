using System.Collections.Generic;

/// <summary>
/// The awards a battle won (BATTLE_MAIN_RESULT).
/// </summary>
public class BattleAwards
{
    public List<TaskAwardBase> mission_awards = new List<TaskAwardBase>();
}
