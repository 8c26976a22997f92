using System.Collections.Generic;

/// <summary>
/// The viewer's units.
/// </summary>
public static class UnitsModel
{
    // A mission battle takes one energy of each brigade hero (UNIT_ENERGY).
    public const byte MISSION_BATTLE_ENERGY = 1;
    public static int energy_restore_seconds = 60;

    public static bool canImproveUnitsByRunesOrSouls()
    {
        return GlobalCache.p_viewer.units.Exists(canImproveByRunesOrSouls);
    }

    public static bool canImproveBrigadeUnitsByRunesOrSouls()
    {
        return GlobalCache.p_viewer.units.Exists(u => u.inBrigade && canImproveByRunesOrSouls(u));
    }

    static bool canImproveByRunesOrSouls(UnitHero unit)
    {
        return canRunesInsertCount(unit) > 0 || SoulModel.soulsCount(unit.barrackItemId) > 0;
    }

    // What a hero can do now, and the requests that do it.
    public enum SkillUpState { CAN, NOT_ENOUGH_LEVEL, NOT_ENOUGH_GOLD, NOT_ENOUGH_SKILL_UP_POINTS }

    /// <summary>
    /// A skill needs a skill point, the gold of its next level, and a level below the hero's.
    /// </summary>
    public static List<SkillUpState> canUnitSkillUp(int next_level_cost, short cur_level, UnitHero unit)
    {
        List<SkillUpState> states = new List<SkillUpState>();
        if (GlobalCache.p_viewer.skill_points <= 0) states.Add(SkillUpState.NOT_ENOUGH_SKILL_UP_POINTS);
        if (GlobalCache.p_viewer.money.gold < next_level_cost) states.Add(SkillUpState.NOT_ENOUGH_GOLD);
        if (cur_level >= unit.getLevel) states.Add(SkillUpState.NOT_ENOUGH_LEVEL);
        if (states.Count == 0) states.Add(SkillUpState.CAN);
        return states;
    }

    public static bool canUnitBeUpgradedBySkills(UnitHero unit)
    {
        return unit.skills.Exists(s => canUnitSkillUp(s.improveCost, s.level, unit).Contains(SkillUpState.CAN));
    }

    public static bool canImproveReserveUnits(bool is_melee)
    {
        return GlobalCache.p_viewer.units.Exists(u => !u.inBrigade && u.isMelee == is_melee && canUnitBeUpgradedBySkills(u));
    }

    public static bool incUnitSkill(int unit_user_id, UnitSkill unit_skill, UnitHero unit)
    {
        return ServerUnits.incUnitSkill(unit_user_id, unit_skill.skill_item_id);
    }

    /// <summary>
    /// A hero's stats at its level and colour level: the catalogue's base plus its growth per level
    /// above the first, then 10% more per colour level.
    /// </summary>
    public static MainStats getHeroBaseStats(BarrackItemId barrack_item_id, short level, byte color_level)
    {
        BarrackItem bi = GlobalCache.getBarrackItem(barrack_item_id);
        return (bi.main_stats + bi.level_stats * (level - 1)) * (1 + color_level / 10.0);
    }

    /// <summary>
    /// The runes of the set for colour level need_level (1..10), one for each of the six slots
    /// (NO_RUNEITEM_ID where the slot is empty).
    /// </summary>
    public static List<RuneItemId> getNeededRunesForLevel(byte need_level, BarrackItem barrack_item)
    {
        NeededRunesForLevel nr = barrack_item.neededRunesForLevel(need_level);
        List<RuneItemId> ids = new List<RuneItemId>();
        if (nr == null) return ids;
        ids.AddRange(new[] { nr.rune1_id, nr.rune2_id, nr.rune3_id, nr.rune4_id, nr.rune5_id, nr.rune6_id });
        return ids;
    }

    private static List<RuneItemId> neededRunes(UnitHero unit)
    {
        return getNeededRunesForLevel((byte)UnityEngine.Mathf.Clamp(unit.colorLevel + 1, 1, 10), unit.barrack_item);
    }

    public static bool isRuneInserted(UnitHero unit, byte runeset_idx)
    {
        return (unit.runes_inserted >> runeset_idx & 1) == 1;
    }

    public static bool isEnoughUnitLevelForRune(short unit_level, RuneItemId rune_item_id)
    {
        return rune_item_id != RuneItemId.NO_RUNEITEM_ID && unit_level >= GlobalCache.getRuneItem(rune_item_id).req_level;
    }

    public static RuneItemId getRuneItemIdByIdx(int unit_user_id, byte runeset_idx)
    {
        return neededRunes(GlobalCache.p_viewer.getUnit(unit_user_id))[runeset_idx];
    }

    /// <summary>
    /// The slots not yet filled whose rune the viewer holds, at a hero level the rune allows.
    /// </summary>
    private static List<byte> insertableRunes(UnitHero unit)
    {
        List<RuneItemId> ids = neededRunes(unit);
        List<byte> idxs = new List<byte>();
        for (byte i = 0; i < ids.Count; i++)
            if (!isRuneInserted(unit, i) && GlobalCache.p_viewer.hasRunes(ids[i], 1) && isEnoughUnitLevelForRune(unit.getLevel, ids[i]))
                idxs.Add(i);
        return idxs;
    }

    public static int canRunesInsertCount(UnitHero unit)
    {
        return insertableRunes(unit).Count;
    }

    public static bool insertAllAvailableRunes(UnitHero unit)
    {
        return ServerUnits.insertRunes(unit.unit_user_id, insertableRunes(unit));
    }

    /// <summary>
    /// Every rune of the next colour level is inserted, and the level is below 10.
    /// </summary>
    public static bool canColorLevelBeUp(UnitHero unit)
    {
        int count = neededRunes(unit).FindAll(id => id != RuneItemId.NO_RUNEITEM_ID).Count;
        return unit.colorLevel < 10 && count > 0 && unit.runes_inserted == (1 << count) - 1;
    }

    public static bool colorLevelUp(UnitHero unit)
    {
        return ServerUnits.colorLevelUp(unit.unit_user_id);
    }

    /// <summary>
    /// The stats the runes inserted for the next colour level give.
    /// </summary>
    public static ItemAllStats getInsertedRunesStats(UnitHero unit)
    {
        ItemAllStats stats = new ItemAllStats();
        List<RuneItemId> ids = neededRunes(unit);
        for (byte i = 0; i < ids.Count; i++)
        {
            if (!isRuneInserted(unit, i)) continue;
            RuneAllStats rs = GlobalCache.getRuneItem(ids[i]).stats;
            stats.main_stats = stats.main_stats + rs.main_stats;
            stats.additional_stats = stats.additional_stats + rs.additional_stats;
        }
        return stats;
    }

    public static bool canUpParamBySoul(UnitHero unit, StatsType stats_type)
    {
        return SoulModel.soulsCount(unit.barrackItemId) > 0;
    }

    public static bool upParamsBySoul(UnitHero unit, StatsType stats_type)
    {
        return canUpParamBySoul(unit, stats_type) && ServerUnits.upParamsBySoul(unit.unit_user_id, (byte)stats_type);
    }

    public static bool hasBrigadeUnitsEnergy() { return GlobalCache.p_viewer.allBrigadeUnits().TrueForAll(u => u.energy >= MISSION_BATTLE_ENERGY); }
    public static float secondsToRestoreMissionBattleEnergy() { return energy_restore_seconds; }
    /// <summary>
    /// A slot can be bought while fewer than the most are opened (UNIT_ITEMS).
    /// </summary>
    public static bool canBuyInventorySlot(UnitHero unit) { return unit.items_holder.slots_count < unit.items_holder.max_slots_count; }
}
