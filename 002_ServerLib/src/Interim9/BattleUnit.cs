/// <summary>
/// Interim (issue 9): the two members of a battle's unit that StatsController reads, until the
/// battle issue brings in BattleUnit.cs; delete this file then.
/// </summary>
public class BattleUnit
{
    public ItemAllStats total_stats = new ItemAllStats();
    public TeamIdx teamIdx;
}
