/*
 * Holds one player's state as the server sends it and answers queries on it. Lookups by id return
 * null when nothing matches, and counts return zero for missing keys. Fight and task mission
 * results are both keyed by map and mission packed into one int. The money checks can open the
 * need-money dialog through Managers.
 */
using System.Collections.Generic;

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

    // Units (USER_UNITS), runes (USER_RUNES), souls (ALL_SOULS), skill points (SKILL_POINTS_INFO),
    // VIP; money (THE_MONEY).
    public List<UnitHero> units = new List<UnitHero>();
    public Dictionary<RuneItemId, int> runes = new Dictionary<RuneItemId, int>();
    public Dictionary<BarrackItemId, short> souls = new Dictionary<BarrackItemId, short>();
    public short skill_points;
    public VipInfo vip_info = new VipInfo();
    public MoneyInfo money = new MoneyInfo();

    // Missions (ALL_VIEWER_MISSIONS), tickets, bosses and crusade.
    public Dictionary<int, FightMissionDoneInfo> missions = new Dictionary<int, FightMissionDoneInfo>();
    public PersonTicketsInfo person_tickets_info = new PersonTicketsInfo();
    public Bosses bosses = new Bosses();
    public Crusade crusade = new Crusade();

    // Offers and subscriptions (OFFERS, SUBSCRIPTIONS), chests (CHEST_PRIZE_INFO).
    public PersonOffers offers = new PersonOffers();
    public PersonChestPrize chest_prize = new PersonChestPrize();

    // Awards (USER_AWARDS) and task missions (ALL_VIEWER_MISSIONS).
    public AwardsInfo awards_info = new AwardsInfo();
    public Dictionary<int, TaskMissionDoneInfo> task_missions = new Dictionary<int, TaskMissionDoneInfo>();

    public short getLevel { get { return level.level; } }
    /// <summary>
    /// Builds a new filtered list on each call just to count it, so every read costs a pass over
    /// units.
    /// </summary>
    public int brigadeUnitsCount { get { return allBrigadeUnits().Count; } }

    public bool hasNeededLevel(short need_level)
    {
        return level.level >= need_level;
    }

    public List<UnitHero> allBrigadeUnits()
    {
        return units.FindAll(u => u.inBrigade);
    }

    public UnitHero getUnit(int unit_user_id)
    {
        // Returns the first unit with that id, or null when none has it; findUnit is the same
        // lookup.
        return units.Find(u => u.unit_user_id == unit_user_id);
    }

    public bool hasRunes(RuneItemId rune_item_id, int count)
    {
        return getRunesCnt(rune_item_id) >= count;
    }

    public int getRunesCnt(RuneItemId rune_item_id)
    {
        int have;
        // TryGetValue leaves have at zero for a rune never received, so a missing key counts as
        // none and hasRunes(id, 0) is true.
        runes.TryGetValue(rune_item_id, out have);
        return have;
    }

    public short soulsCount(BarrackItemId barrack_item_id)
    {
        short have;
        souls.TryGetValue(barrack_item_id, out have);
        return have;
    }

    public UnitHero findUnit(int unit_user_id)
    {
        return getUnit(unit_user_id);
    }

    public UnitHero findUnitByBarrackId(BarrackItemId barrack_item_id)
    {
        return units.Find(u => u.barrack_item_id == barrack_item_id);
    }

    public FightMissionDoneInfo getMissionDoneInfo(byte map_id, byte mission_id)
    {
        FightMissionDoneInfo info;
        // Map and mission bytes pack into one key as map_id * 256 + mission_id, and since both fit
        // in a byte, keys never collide; e.g. map 2, mission 5 gives 517. Null when no result is
        // stored.
        missions.TryGetValue(map_id * 256 + mission_id, out info);
        return info;
    }

    public void setMissionDoneInfo(FightMissionDoneInfo info)
    {
        // Uses the same key as getMissionDoneInfo and replaces any result already stored for that
        // mission.
        missions[info.fightMission.mapId * 256 + info.fightMission.missionId] = info;
    }

    public List<UnitHero> getCrusadeReserveUhs()
    {
        // The reserve is every unit whose hero is not in the crusade brigade, matched by barrack
        // id, not by unit id.
        List<BarrackItemId> brigade = new List<BarrackItemId>(crusade.player_brigade.asArray());
        return units.FindAll(u => !brigade.Contains(u.barrack_item_id));
    }

    public TaskMissionDoneInfo getTaskMissionDoneInfo(byte map_id, byte mission_id)
    {
        TaskMissionDoneInfo info;
        // Same packed key as missions but a separate dictionary, so one map and mission may have
        // both a fight and a task entry.
        task_missions.TryGetValue(map_id * 256 + mission_id, out info);
        return info;
    }

    /// <summary>
    /// show_dlg opens the need-money dialog when the money is short.
    /// </summary>
    public bool hasCrystalMoney(int crystals, bool show_dlg)
    {
        bool has = money.crystals >= crystals;
        if (!has && show_dlg)
            Managers.dlgManager().AddDlgNeedMoney(0, crystals - (int)money.crystals, false);
        return has;
    }

    public bool hasGoldMoney(int gold, bool show_dlg)
    {
        bool has = money.gold >= gold;
        if (!has && show_dlg)
            Managers.dlgManager().AddDlgNeedMoney(gold - (int)money.gold, 0, true);
        return has;
    }
}
