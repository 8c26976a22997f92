/// <summary>
/// The weekly tasks: their counters start again each Monday.
/// </summary>
public class WeeklyTasksOrder : TasksOrder
{
    public WeeklyTasksOrder() : base(AwardId.AI_USER_ITEM_LVL_UP_AWEEK, AwardId.AI_STONES_GOT_BY_WORK_AWEEK, AwardId.AI_STONES_GOT_BY_CHEST_AWEEK, AwardId.AI_SKILL_LVL_UP_AWEEK) { }
}
