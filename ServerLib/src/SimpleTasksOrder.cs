/// <summary>
/// The simple tasks (achievements): every award that is neither daily nor weekly.
/// </summary>
public class SimpleTasksOrder : TasksOrder
{
    /// <summary>
    /// Hands TasksOrder twenty award ids in this exact order: spending, login days, wins, missions,
    /// arena, group and tournament battles, magic and skill use, item level and arena winnings. An
    /// award not listed here is not passed on by this class.
    /// </summary>
    public SimpleTasksOrder() : base(AwardId.AI_CRYSTAL_SPENT, AwardId.AI_GOLD_SPENT, AwardId.AI_ONEND_DAYS_COUNT, AwardId.AI_TOTAL_DAYS_COUNT,
        AwardId.AI_WINS_COUNT, AwardId.AI_WINS_ONEND, AwardId.AI_BATTLES_WO_LOSTS, AwardId.AI_MISSIONS_COUNT, AwardId.AI_MISSIONS_DONE,
        AwardId.AI_ARENA_1X1_BATTLES_COUNT, AwardId.AI_GROUP_BATTLES_COUNT, AwardId.AI_TOUR_BATTLES_COUNT, AwardId.AI_IN_TOURTOP_COUNT,
        AwardId.AI_TOUR_WINS_COUNT, AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT, AwardId.AI_MAGIC_USE_COUNT, AwardId.AI_SKILL_USE_COUNT,
        AwardId.AI_MAX_ITEM_LEVEL, AwardId.AI_GOLD_WON_ARENA_1X1, AwardId.AI_CRYSTALS_WON_ARENA_1X1) { }
}
