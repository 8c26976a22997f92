using System.Collections.Generic;

/// <summary>
/// The battle now played (its base from the main server, its processor from the battle server) and
/// the results of the last raids.
/// </summary>
public static class CurState
{
    public static BattleBase cur_battle_base;
    public static BattleProcessor cur_battle_processor;
    public static bool autobattle_mode;
    public static BattleResult battle_result;
    public static List<BattleResult> last_raid_result = new List<BattleResult>();
    public static List<List<TaskAwardBase>> last_raid_awards = new List<List<TaskAwardBase>>();
}
