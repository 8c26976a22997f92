/// <summary>
/// The daily tasks: their counters start again each day.
/// </summary>
public class DailyTasksOrder : TasksOrder
{
    public DailyTasksOrder() : base(AwardId.AI_WINS_ADAY, AwardId.AI_SKILL_USE_ADAY, AwardId.AI_ARENA_1X1_WINS_ADAY, AwardId.AI_ENERGY_SPENT_ADAY) { }
}
