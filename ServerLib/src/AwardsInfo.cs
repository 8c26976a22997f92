using System;
using System.Collections.Generic;

/// <summary>
/// Counters behind every award task, plus six packed holders of levels done and claimed. Each
/// AwardId maps to one holder and one slot in it.
/// </summary>
public class AwardsInfo
{
    /// <summary>
    /// Counters filled by fromBytes and replaced one at a time by setTaskInfo; getTaskCurValue
    /// returns them by AwardId.
    /// </summary>
    public int crystal_money_spent;
    public int gold_money_spent;
    public short onend_days_count;
    /// <summary>
    /// The two day counts are 16-bit, matching the Int16 reads in fromBytes and the short casts in
    /// setTaskInfo.
    /// </summary>
    public short total_days_count;

    public int wins_count;
    public int wins_onend;
    public int battles_wo_losts;

    public int missions_count;

    public int arena_1x1_battles_count;
    public int group_battles_count;
    public int tour_battles_count;
    public int in_tourtop_count;
    public int tour_wins_count;
    public int offline_arena_battles_count;

    public int magic_use_count;
    public int skill_use_count;
    public int max_item_level;

    public int gold_won_arena_1x1;
    public int crystals_won_arena_1x1;

    /// <summary>
    /// The per-day and per-week counters are stored like the rest; within this class only fromBytes
    /// and setTaskInfo change them.
    /// </summary>
    public int wins_aday;
    public int skill_use_aday;
    public int arena_1x1_wins_aday;
    public int energy_spent_aday;

    public int user_item_lvl_up_aweek;
    public int stones_got_by_work_aweek;
    public int stones_got_by_chest_aweek;
    public int skill_lvl_up_aweek;

    /// <summary>
    /// The holders are created with the object so that fromBytes can fill them in place;
    /// getSixAwardsHolderByAwardId decides which ids each one serves.
    /// </summary>
    public  SixAwardsHolder      h1 = new SixAwardsHolder();
    public  SixAwardsHolder      h2 = new SixAwardsHolder();
    public  SixAwardsHolder      h3 = new SixAwardsHolder();
    public  SixAwardsHolder      h4 = new SixAwardsHolder();
    public  SixAwardsHolder      h5 = new SixAwardsHolder();
    public  SixAwardsHolder      h6 = new SixAwardsHolder();

    /// <summary>
    /// These three stay null until initTasksOrder runs, and the methods below differ in whether
    /// they check for that.
    /// </summary>
    SimpleTasksOrder simple_tasks_order;
    DailyTasksOrder daily_tasks_order;
    WeeklyTasksOrder weekly_tasks_order;

    public AwardsInfo()
    {
    }
    /// <summary>
    /// The read order must match the server record exactly. It is 4 Int32, 2 Int16, 22 Int32, then
    /// the holders h1..h6 in order.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        // As read here, the record is two Int32, two Int16 and twenty-three Int32, which is 104
        // bytes, then 48 bytes of holders. That makes 152 bytes in all, and any change on the
        // server side must be mirrored here.
        crystal_money_spent = bytes.ReadInt32 ();
        gold_money_spent = bytes.ReadInt32 ();
        onend_days_count = bytes.ReadInt16 ();
        total_days_count = bytes.ReadInt16 ();

        wins_count = bytes.ReadInt32 ();
        wins_onend = bytes.ReadInt32 ();
        battles_wo_losts = bytes.ReadInt32 ();

        missions_count = bytes.ReadInt32 ();

        arena_1x1_battles_count = bytes.ReadInt32 ();
        group_battles_count = bytes.ReadInt32 ();
        tour_battles_count = bytes.ReadInt32 ();
        in_tourtop_count = bytes.ReadInt32 ();
        tour_wins_count = bytes.ReadInt32 ();
        offline_arena_battles_count = bytes.ReadInt32 ();

        magic_use_count = bytes.ReadInt32 ();
        skill_use_count = bytes.ReadInt32 ();
        max_item_level = bytes.ReadInt32 ();

        gold_won_arena_1x1 = bytes.ReadInt32 ();
        crystals_won_arena_1x1 = bytes.ReadInt32 ();

        wins_aday = bytes.ReadInt32 ();
        skill_use_aday = bytes.ReadInt32();
        arena_1x1_wins_aday = bytes.ReadInt32 ();
        energy_spent_aday = bytes.ReadInt32 ();

        user_item_lvl_up_aweek = bytes.ReadInt32 ();
        stones_got_by_work_aweek = bytes.ReadInt32 ();
        stones_got_by_chest_aweek = bytes.ReadInt32 ();
        skill_lvl_up_aweek = bytes.ReadInt32 ();

        // Each holder reads two UInt32 words, done levels then claimed levels, so the six holders
        // take 6 × 8 = 48 bytes.
        h1.fromBytes (bytes);
        h2.fromBytes (bytes);
        h3.fromBytes (bytes);
        h4.fromBytes (bytes);
        h5.fromBytes (bytes);
        h6.fromBytes (bytes);
    }

    /// <summary>
    /// Stores the current value for one task. Unknown ids are only logged.
    /// </summary>
    public void setTaskInfo(AwardId award_id, int cur_value)
    {
        // Every call is logged, including unknown ids, which the default branch also logs as an
        // error.
        Dbg.logFormat("AwardsInfo.setTaskInfo( award_id {0}, cur_value {1} )", award_id, cur_value);

        // Only the counter changes here; done and claimed levels in the holders are left as they
        // are.
        switch (award_id)
        {
        case AwardId.AI_CRYSTAL_SPENT:
            crystal_money_spent = cur_value;
            break;
        case AwardId.AI_GOLD_SPENT:
            gold_money_spent = cur_value;
            break;
        case AwardId.AI_ONEND_DAYS_COUNT:
            // The value is cast to short, so anything beyond the Int16 range loses its upper bits.
            onend_days_count = (short)cur_value;
            break;
        case AwardId.AI_TOTAL_DAYS_COUNT:
            total_days_count = (short)cur_value;
            break;

        case AwardId.AI_WINS_COUNT:
            wins_count = cur_value;
            break;
        case AwardId.AI_WINS_ONEND:
            wins_onend = cur_value;
            break;
        case AwardId.AI_BATTLES_WO_LOSTS:
            battles_wo_losts = cur_value;
            break;

        case AwardId.AI_MISSIONS_COUNT:
            missions_count = cur_value;
            break;
        // AI_MISSIONS_DONE has no counter here, and getTaskCurValue always reports 0 for it.
        case AwardId.AI_MISSIONS_DONE:
            break;

        case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
            arena_1x1_battles_count = cur_value;
            break;
        case AwardId.AI_GROUP_BATTLES_COUNT:
            group_battles_count = cur_value;
            break;
        case AwardId.AI_TOUR_BATTLES_COUNT:
            tour_battles_count = cur_value;
            break;
        case AwardId.AI_IN_TOURTOP_COUNT:
            in_tourtop_count = cur_value;
            break;
        case AwardId.AI_TOUR_WINS_COUNT:
            tour_wins_count = cur_value;
            break;
        case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
            offline_arena_battles_count = cur_value;
            break;

        case AwardId.AI_MAGIC_USE_COUNT:
            magic_use_count = cur_value;
            break;
        case AwardId.AI_SKILL_USE_COUNT:
            skill_use_count = cur_value;
            break;
        case AwardId.AI_MAX_ITEM_LEVEL:
            max_item_level = cur_value;
            break;
        case AwardId.AI_GOLD_WON_ARENA_1X1:
            gold_won_arena_1x1 = cur_value;
            break;
        case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
            crystals_won_arena_1x1 = cur_value;
            break;

        case AwardId.AI_WINS_ADAY:
            wins_aday = cur_value;
            break;
        case AwardId.AI_SKILL_USE_ADAY:
            skill_use_aday = cur_value;
            break;
        case AwardId.AI_ARENA_1X1_WINS_ADAY:
            arena_1x1_wins_aday = cur_value;
            break;
        case AwardId.AI_ENERGY_SPENT_ADAY:
            energy_spent_aday = cur_value;
            break;

        case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
            user_item_lvl_up_aweek = cur_value;
            break;
        case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
            stones_got_by_work_aweek = cur_value;
            break;
        case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
            stones_got_by_chest_aweek = cur_value;
            break;
        case AwardId.AI_SKILL_LVL_UP_AWEEK:
            skill_lvl_up_aweek = cur_value;
            break;
        default:
            Dbg.logErr("AwardsInfo.setTaskInfo( award_id {0}, cur_value {1} )   No such award", award_id, cur_value);
            break;
        }
    }

    /// <summary>
    /// Unknown ids fall through to the final return 0, the same value AI_MISSIONS_DONE gives, so a
    /// 0 result cannot tell those cases apart from a real zero counter.
    /// </summary>
    public int getTaskCurValue(AwardId award_id)
    {
        switch (award_id)
        {
        case AwardId.AI_CRYSTAL_SPENT:
            return crystal_money_spent;
        case AwardId.AI_GOLD_SPENT:
            return gold_money_spent;
        case AwardId.AI_ONEND_DAYS_COUNT:
            // The short fields are widened to int on return, so negative Int16 values keep their
            // sign.
            return onend_days_count;
        case AwardId.AI_TOTAL_DAYS_COUNT:
            return total_days_count;

        case AwardId.AI_WINS_COUNT:
            return wins_count;
        case AwardId.AI_WINS_ONEND:
            return wins_onend;
        case AwardId.AI_BATTLES_WO_LOSTS:
            return battles_wo_losts;

        case AwardId.AI_MISSIONS_COUNT:
            return missions_count;
        case AwardId.AI_MISSIONS_DONE:
            return 0;

        case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
            return arena_1x1_battles_count;
        case AwardId.AI_GROUP_BATTLES_COUNT:
            return group_battles_count;
        case AwardId.AI_TOUR_BATTLES_COUNT:
            return tour_battles_count;
        case AwardId.AI_IN_TOURTOP_COUNT:
            return in_tourtop_count;
        case AwardId.AI_TOUR_WINS_COUNT:
            return tour_wins_count;
        case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
            return offline_arena_battles_count;

        case AwardId.AI_MAGIC_USE_COUNT:
            return magic_use_count;
        case AwardId.AI_SKILL_USE_COUNT:
            return skill_use_count;
        case AwardId.AI_MAX_ITEM_LEVEL:
            return max_item_level;
        case AwardId.AI_GOLD_WON_ARENA_1X1:
            return gold_won_arena_1x1;
        case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
            return crystals_won_arena_1x1;

        case AwardId.AI_WINS_ADAY:
            return wins_aday;
        case AwardId.AI_SKILL_USE_ADAY:
            return skill_use_aday;
        case AwardId.AI_ARENA_1X1_WINS_ADAY:
            return arena_1x1_wins_aday;
        case AwardId.AI_ENERGY_SPENT_ADAY:
            return energy_spent_aday;

        case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
            return user_item_lvl_up_aweek;
        case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
            return stones_got_by_work_aweek;
        case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
            return stones_got_by_chest_aweek;
        case AwardId.AI_SKILL_LVL_UP_AWEEK:
            return skill_lvl_up_aweek;
        default:
            break;
        }

        // Reached only by the default branch.
        return 0;
    }

    /// <summary>
    /// Reads the done level from the slot given by SixAwardsHolder.getShift. An unknown id yields a
    /// null holder, and the call then throws NullReferenceException.
    /// </summary>
    public byte awardLevelDone(AwardId award_id)
    {
        return getSixAwardsHolderByAwardId(award_id).awardLevelDone(award_id);
    }

    /// <summary>
    /// Same routing as awardLevelDone, but it reads the claimed-levels word of the holder.
    /// </summary>
    public byte awardLevelGot(AwardId award_id)
    {
        return getSixAwardsHolderByAwardId(award_id).awardLevelGot(award_id);
    }

    /// <summary>
    /// initTasksOrder must have run first, because all three orders are used here without a null
    /// check. An unknown id gets a null holder and fails at the call.
    /// </summary>
    public void setTaskDone(AwardId award_id, byte new_award_level)
    {
        Dbg.logFormat("AwardsInfo.setTaskDone( award_id {0}, new_award_level {1} )", award_id, new_award_level);

        // The holder is changed before the orders, so it already holds the new level even if one
        // of the order calls below throws.
        getSixAwardsHolderByAwardId(award_id).setTaskDone(award_id, new_award_level);

        // Every order is told, because an id may appear in any of the lists.
        simple_tasks_order.updateAwardInfoLevelDone(award_id, new_award_level);
        daily_tasks_order.updateAwardInfoLevelDone(award_id, new_award_level);
        weekly_tasks_order.updateAwardInfoLevelDone(award_id, new_award_level);
    }

    public void setAwardsGot(AwardId award_id, byte award_level)
    {
        Dbg.logFormat("AwardsInfo.setAwardsGot( award_id {0}, new_award_level {1} )", award_id, award_level);
        // Mirrors setTaskDone for claimed levels: the holder is updated first, then all three
        // orders, and the same initTasksOrder precondition applies.
        getSixAwardsHolderByAwardId(award_id).setAwardsGot(award_id, award_level);

        simple_tasks_order.updateAwardInfoLevelGot(award_id, award_level);
        daily_tasks_order.updateAwardInfoLevelGot(award_id, award_level);
        weekly_tasks_order.updateAwardInfoLevelGot(award_id, award_level);
    }

    /// <summary>
    /// Returns null for ids outside the table, after logging.
    /// </summary>
    SixAwardsHolder getSixAwardsHolderByAwardId(AwardId award_id)
    {
        // Four ids map to h1, five to h2 (including AI_MISSIONS_DONE, which has no counter), six
        // to h3, five to h4, four to h5 and four to h6. Within a holder, each id's slot comes from
        // SixAwardsHolder.getShift.
        switch (award_id)
        {
        case AwardId.AI_CRYSTAL_SPENT:
            return h1;
        case AwardId.AI_GOLD_SPENT:
            return h1;
        case AwardId.AI_ONEND_DAYS_COUNT:
            return h1;
        case AwardId.AI_TOTAL_DAYS_COUNT:
            return h1;

        case AwardId.AI_WINS_COUNT:
            return h2;
        case AwardId.AI_WINS_ONEND:
            return h2;
        case AwardId.AI_BATTLES_WO_LOSTS:
            return h2;

        case AwardId.AI_MISSIONS_COUNT:
            return h2;
        case AwardId.AI_MISSIONS_DONE:
            return h2;

        case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
            return h3;
        case AwardId.AI_GROUP_BATTLES_COUNT:
            return h3;
        case AwardId.AI_TOUR_BATTLES_COUNT:
            return h3;
        case AwardId.AI_IN_TOURTOP_COUNT:
            return h3;
        case AwardId.AI_TOUR_WINS_COUNT:
            return h3;
        case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
            return h3;

        case AwardId.AI_MAGIC_USE_COUNT:
            return h4;
        case AwardId.AI_SKILL_USE_COUNT:
            return h4;
        case AwardId.AI_MAX_ITEM_LEVEL:
            return h4;
        case AwardId.AI_GOLD_WON_ARENA_1X1:
            return h4;
        case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
            return h4;

        case AwardId.AI_WINS_ADAY:
            return h5;
        case AwardId.AI_SKILL_USE_ADAY:
            return h5;
        case AwardId.AI_ARENA_1X1_WINS_ADAY:
            return h5;
        case AwardId.AI_ENERGY_SPENT_ADAY:
            return h5;

        case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
            return h6;
        case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
            return h6;
        case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
            return h6;
        case AwardId.AI_SKILL_LVL_UP_AWEEK:
            return h6;
        default:
            Dbg.logErr("AwardsInfo.getSixAwardsHolderByAwardId( award_id {0} )   wrong award_id", award_id);
            break;
        }

        return null;
    }

    /// <summary>
    /// Each call builds three new orders, replacing any earlier ones together with the level
    /// updates they had received.
    /// </summary>
    public void initTasksOrder()
    {
        initSimpleTasksOrder();
        initDailyTasksOrder();
        initWeeklyTasksOrder();
    }

    void initSimpleTasksOrder()
    {
        // init is called straight after construction, before the order is used by any other method
        // here.
        simple_tasks_order = new SimpleTasksOrder();
        simple_tasks_order.init();
    }

    void initDailyTasksOrder()
    {
        daily_tasks_order = new DailyTasksOrder();
        daily_tasks_order.init();
    }

    void initWeeklyTasksOrder()
    {
        weekly_tasks_order = new WeeklyTasksOrder();
        weekly_tasks_order.init();
    }

    /// <summary>
    /// Before initTasksOrder this reports false rather than failing; the daily and weekly variants
    /// below follow the same rule.
    /// </summary>
    public bool hasDoneSimpleTasks()
    {
        if (simple_tasks_order == null)
        {
            return false;
        }

        return simple_tasks_order.hasDoneTasks();
    }

    public bool hasDoneDailyTasks()
    {
        if (daily_tasks_order == null)
        {
            return false;
        }

        return daily_tasks_order.hasDoneTasks();
    }

    public bool hasDoneWeeklyTasks()
    {
        if (weekly_tasks_order == null)
        {
            return false;
        }

        return weekly_tasks_order.hasDoneTasks();
    }

    /// <summary>
    /// Before initTasksOrder a new empty list is returned instead of null, so callers can iterate
    /// without checking.
    /// </summary>
    public List<AwardInfoForOrder> doneSimpleTasks()
    {
        if (simple_tasks_order == null)
        {
            return new List<AwardInfoForOrder>();
        }

        return simple_tasks_order.doneTasks();
    }
    public List<AwardInfoForOrder> doneDailyTasks()
    {
        if (daily_tasks_order == null)
        {
            return new List<AwardInfoForOrder>();
        }

        return daily_tasks_order.doneTasks();
    }
    public List<AwardInfoForOrder> doneWeeklyTasks()
    {
        if (weekly_tasks_order == null)
        {
            return new List<AwardInfoForOrder>();
        }

        return weekly_tasks_order.doneTasks();
    }
    /// <summary>
    /// The result lists daily tasks first, then weekly tasks, then simple ones.
    /// </summary>
    public List<AwardInfoForOrder> allDoneTasks()
    {
        // A new list is built, and the three source lists are only read. For example, 2 daily, 1
        // weekly and 3 simple done tasks give a list of 6 in that order.
        List<AwardInfoForOrder> all_tasks = new List<AwardInfoForOrder> ();

        List<AwardInfoForOrder> daily_tasks = doneDailyTasks ();
        foreach(AwardInfoForOrder ai in daily_tasks)
        {
            all_tasks.Add (ai);
        }

        List<AwardInfoForOrder> weekly_tasks = doneWeeklyTasks ();
        foreach(AwardInfoForOrder ai in weekly_tasks)
        {
            all_tasks.Add (ai);
        }

        List<AwardInfoForOrder> simple_tasks = doneSimpleTasks ();
        foreach(AwardInfoForOrder ai in simple_tasks)
        {
            all_tasks.Add (ai);
        }

        return all_tasks;
    }
    public List<AwardInfoForOrder> todoSimpleTasks()
    {
        return simple_tasks_order.todoTasks();
    }
    public List<AwardInfoForOrder> todoDailyTasks()
    {
        return daily_tasks_order.todoTasks();
    }
    public List<AwardInfoForOrder> todoWeeklyTasks()
    {
        return weekly_tasks_order.todoTasks();
    }

    /// <summary>
    /// Reads the claimed level from the viewer instance held in GlobalCache, not from this object.
    /// </summary>
    public bool wasTaskTaken(AwardId award_id, byte award_level)
    {
        // The comparison is an exact match, so a claimed level above award_level also gives false.
        // The fields of this instance are not consulted.
        return GlobalCache.p_viewer.awards_info.awardLevelGot(award_id) == award_level;
    }

    public TimeSpan timeToResetOfDailyTasks()
    {
        // Delegates to MyTime; this class keeps no daily reset state of its own.
        return MyTime.timeToNextDay();
    }
    /// <summary>
    /// Time until the Monday midnight that comes after tomorrow's start. Example: on a Sunday,
    /// tomorrow is Monday, so dt is 0; on a Monday, tomorrow is Tuesday, so dt is -1+7=6.
    /// </summary>
    public TimeSpan timeToResetofWeeklyTasks()
    {
        // next_day is the start of tomorrow as computed by MyTime, and the weekly reset is taken
        // to fall on a day boundary.
        DateTime next_day = MyTime.timeOfNextDay();
        DayOfWeek next_day_of_week = next_day.DayOfWeek;
        // DayOfWeek numbers Sunday as 0 and Monday as 1. For example, if tomorrow is Saturday (6),
        // dt is 1 - 6 = -5, which becomes 2, giving the following Monday.
        int dt = (int)DayOfWeek.Monday - (int)next_day_of_week;
        if (dt < 0)
            dt += 7;

        // The span is measured from MyTime.Now, so it includes the rest of today as well as the
        // whole days added to next_day.
        return next_day.AddDays(dt) - MyTime.Now;
    }
}
