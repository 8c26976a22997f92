/// <summary>
/// A player as the server describes it; GlobalCache.p_viewer is the one playing.
/// </summary>
public class HumanPerson
{
    public BigUid uid;
    public string name;
    public LevelBase level = new LevelBase();
    public int rate;
    public WorksHolder works = new WorksHolder();
    public StonesInfo stones_info = new StonesInfo();
    public ArenaOfflineInfo arena_offline_info = new ArenaOfflineInfo();
    public PersonPrizeCalendar person_prize_calendar = new PersonPrizeCalendar();
    public System.Collections.Generic.List<OnePrizeForTop> prizes_for_top = new System.Collections.Generic.List<OnePrizeForTop>();
    public short subscription_bonus_days;

    public bool hasNeededLevel(short need_level)
    {
        return level.level >= need_level;
    }
}
