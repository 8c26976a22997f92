/*
 * Turns unit and item stats into display rows (StatsExpanded) with a title, a base value and a
 * bonus value. For a hero it rebuilds the base from class stats at its level and color level, plus
 * souls and inserted runes. The rest of the hero's total counts as bonus, and the viewer's brigade
 * auras are added when the hero is in the brigade. Items and battle units show totals only. Rows
 * come from walking StatsType from HEALTH to VAMP_AURA, and the public wrappers put a power row
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class StatsController
{
	/// <summary>
	/// These stats are stored as integer tenths: StatsExpanded divides them by 10 for display, and
	/// getStatValueOrigin multiplies them back by 10.
	/// </summary>
	public static bool isStatFloat(StatsType stats_type)
	{
		switch (stats_type)
		{
		case StatsType.INITIATIVE:
		case StatsType.ACCURACY:
		case StatsType.CRIT:
		case StatsType.BLADE_MAIL:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Stats that get a % suffix. VAMP is a percent but is not stored in tenths, while INITIATIVE
	/// is stored in tenths but is not a percent.
	/// </summary>
	public static bool isStatInPercent(StatsType stats_type)
	{
		switch (stats_type)
		{
		case StatsType.ACCURACY:
		case StatsType.CRIT:
		case StatsType.VAMP:
		case StatsType.BLADE_MAIL:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// CRIT_SIZE is passed through BattleModel.getRealCritSize for display and gets an x prefix.
	/// </summary>
	public static bool isStatCritSize(StatsType stats_type)
	{
		return stats_type == StatsType.CRIT_SIZE;
	}

	/// <summary>
	/// Battle units show totals only; the viewer's brigade auras are added when
	/// BattleModel.isInViewerTeam is true for the unit's team index.
	/// </summary>
	public static List<StatsExpanded> getAllUnitStats(BattleUnit unit)
	{
		return StatsController.getAllUnitStats(unit.total_stats, BattleModel.isInViewerTeam(unit.teamIdx));
	}

	/// <summary>
	/// Splits each stat into base and bonus. The base is class stats plus souls plus runes, merged
	/// by type. The bonus is the total minus that base, plus auras when asked. Example: base damage
	/// 100, total 130 and aura 5 give base 100 and bonus 35.
	/// </summary>
	private static List<StatsExpanded> getAllUnitStats(ItemAllStats total_stats, BarrackItemId barrack_item_id, short level, byte color_level, bool use_brigade_aura, MainStats souls_added_stats, ItemAllStats inserted_runes_stats)
	{
		List<StatsExpanded> list = new List<StatsExpanded>();
		// Sums the aura stats of every hero that GlobalCache.p_viewer.allBrigadeUnits returns.
		ItemAllStats allBrigadeAuraAddedStats = StatsController.getAllBrigadeAuraAddedStats(GlobalCache.p_viewer.allBrigadeUnits());
		List<StatsExpanded> heroBaseStats = StatsController.getStatsExpandedByStats(UnitsModel.getHeroBaseStats(barrack_item_id, level, color_level));
		List<StatsExpanded> soulsStats = StatsController.getStatsExpandedByStats(souls_added_stats);
		List<StatsExpanded> runesStats = StatsController.getStatsExpandedByStats(inserted_runes_stats);
		// Rows of the same type from the three sources are added together, so each type appears
		// once.
		List<StatsExpanded> baseStats = StatsController.mergeStats(runesStats, StatsController.mergeStats(heroBaseStats, soulsStats));
		// Steps through every StatsType value from HEALTH to VAMP_AURA inclusive; the UNIT_POWER
		// row is added by the callers.
		for (StatsType statsType = StatsType.HEALTH; statsType <= StatsType.VAMP_AURA; statsType += 1)
		{
			// The base comes back in raw stored units, so it can be subtracted from the raw total
			// on the next line.
			int baseValue = StatsController.getStatValueOrigin(statsType, baseStats);
			int bonusValue = StatsController.getStatValue(statsType, total_stats) - baseValue;
			if (use_brigade_aura)
			{
				bonusValue += StatsController.getStatValue(statsType, allBrigadeAuraAddedStats);
			}
			StatsExpanded statsExpanded = new StatsExpanded(StatsController.getStatName(statsType), baseValue, bonusValue, statsType);
			// Non-main stats with neither base nor bonus are dropped; main stats always get a row,
			// even at zero.
			if (statsExpanded.value != 0f || statsExpanded.value_bonus != 0f || StatsController.isStatsMain(statsType))
			{
				list.Add(statsExpanded);
			}
		}
		return list;
	}

	/// <summary>
	/// Every value goes in the base column with a bonus of 0; brigade auras are folded into that
	/// value when requested.
	/// </summary>
	private static List<StatsExpanded> getAllUnitStats(ItemAllStats total_all_stats, bool use_brigade_aura)
	{
		List<StatsExpanded> list = new List<StatsExpanded>();
		ItemAllStats allBrigadeAuraAddedStats = StatsController.getAllBrigadeAuraAddedStats(GlobalCache.p_viewer.allBrigadeUnits());
		for (StatsType statsType = StatsType.HEALTH; statsType <= StatsType.VAMP_AURA; statsType += 1)
		{
			int value = StatsController.getStatValue(statsType, total_all_stats);
			if (use_brigade_aura)
			{
				value += StatsController.getStatValue(statsType, allBrigadeAuraAddedStats);
			}
			StatsExpanded statsExpanded = new StatsExpanded(StatsController.getStatName(statsType), value, 0, statsType);
			if (statsExpanded.value != 0f || statsExpanded.value_bonus != 0f || StatsController.isStatsMain(statsType))
			{
				list.Add(statsExpanded);
			}
		}
		return list;
	}

	public static List<StatsExpanded> getPowerAndAllUnitStats(UnitHero unit)
	{
		// In-brigade heroes get the auras added to their bonus.
		List<StatsExpanded> list = StatsController.getAllUnitStats(unit.totalStats, unit.barrackItemId, unit.level.level, unit.color_level.the_level, unit.inBrigade, unit.souls_in_stats.souls_added_stats, UnitsModel.getInsertedRunesStats(unit));
		// The power row is inserted at index 0 so it heads the list; the ulong power goes through
		// CommonFuncs.ulongToInt for the int constructor.
		StatsExpanded item = new StatsExpanded(StatsController.getStatName(StatsType.UNIT_POWER), CommonFuncs.ulongToInt(unit.totalPower), 0, StatsType.UNIT_POWER);
		list.Insert(0, item);
		return list;
	}

	public static List<StatsExpanded> getPowerAndAllBarrackItemStats(BarrackItem barrack_item)
	{
		// Only the item's main stats are shown, without auras.
		List<StatsExpanded> list = StatsController.getAllUnitStats(new ItemAllStats
		{
			main_stats = barrack_item.main_stats
		}, false);
		StatsExpanded item = new StatsExpanded(StatsController.getStatName(StatsType.UNIT_POWER), (int)barrack_item.power, 0, StatsType.UNIT_POWER);
		list.Insert(0, item);
		return list;
	}

	/// <summary>
	/// Returns a new list holding every row of one. Each row of two is added into the first row of
	/// the same type, or appended when its type is absent. The new list holds the same row objects,
	/// so matching rows of one are changed in place. Example: one has DAMAGE 10 and two has DAMAGE
	/// 5 and ARMOR 3, giving DAMAGE 15 and ARMOR 3.
	/// </summary>
	public static List<StatsExpanded> mergeStats(List<StatsExpanded> one, List<StatsExpanded> two)
	{
		List<StatsExpanded> list = new List<StatsExpanded>(one);
		foreach (StatsExpanded x in two)
		{
			int idx = list.FindIndex((StatsExpanded i) => i.stats_type == x.stats_type);
			if (idx > -1)
			{
				list.ElementAt(idx).value += x.value;
				list.ElementAt(idx).value_bonus += x.value_bonus;
			}
			else
			{
				list.Add(x);
			}
		}
		return list;
	}

	/// <summary>
	/// Sums each aura over the given heroes and stores each total in the matching plain stat:
	/// health and mana regen auras go to hregen and mregen, the vamp aura to vamp, and the damage
	/// and armor auras to damage and armor. An empty list gives all zeros.
	/// </summary>
	private static ItemAllStats getAllBrigadeAuraAddedStats(List<UnitHero> brigade_hero)
	{
		ItemAllStats itemAllStats = new ItemAllStats();
		ushort healthRegenAura = 0;
		ushort manaRegenAura = 0;
		ushort damageAura = 0;
		ushort armorAura = 0;
		ushort vampAura = 0;
		for (int i = 0; i < brigade_hero.Count; i++)
		{
			healthRegenAura += StatsController.getStatValueUshort(StatsType.HEALTH_REGEN_AURA, brigade_hero[i].totalStats);
			manaRegenAura += StatsController.getStatValueUshort(StatsType.MANA_REGEN_AURA, brigade_hero[i].totalStats);
			damageAura += StatsController.getStatValueUshort(StatsType.DAMAGE_AURA, brigade_hero[i].totalStats);
			armorAura += StatsController.getStatValueUshort(StatsType.ARMOR_AURA, brigade_hero[i].totalStats);
			vampAura += StatsController.getStatValueUshort(StatsType.VAMP_AURA, brigade_hero[i].totalStats);
		}
		itemAllStats.additional_stats.hregen = healthRegenAura;
		itemAllStats.additional_stats.mregen = manaRegenAura;
		itemAllStats.additional_stats.vamp = vampAura;
		itemAllStats.main_stats.damage = damageAura;
		itemAllStats.main_stats.armor = armorAura;
		return itemAllStats;
	}

	/// <summary>
	/// Compares by enum value, so main stats are MAGIC_ARMOR and every type declared before it.
	/// </summary>
	public static bool isStatsMain(StatsType st)
	{
		return st <= StatsType.MAGIC_ARMOR;
	}

	/// <summary>
	/// Builds one row per nonzero stat in the range the stats object reports, with the whole value
	/// as base and no bonus; zero stats are left out even when they are main stats.
	/// </summary>
	public static List<StatsExpanded> getStatsExpandedByStats(IStats stats)
	{
		List<StatsExpanded> list = new List<StatsExpanded>();
		for (StatsType statsType = stats.firstStat; statsType <= stats.lastStat; statsType += 1)
		{
			StatsExpanded statsExpanded = new StatsExpanded(StatsController.getStatName(statsType), stats.getStat(statsType), 0, statsType);
			if (statsExpanded.value != 0f || statsExpanded.value_bonus != 0f)
			{
				list.Add(statsExpanded);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the raw stored value of the first row of that type, or 0 when there is none. It
	/// takes the displayed total, multiplies it by 10 for tenth-stored stats and rounds half to
	/// even, e.g. a row showing accuracy 12.5 gives 125.
	/// </summary>
	private static int getStatValueOrigin(StatsType stats_type, List<StatsExpanded> item_stats)
	{
		foreach (StatsExpanded current in item_stats)
		{
			if (current.stats_type == stats_type)
			{
				float value = current.total_value;
				if (StatsController.isStatFloat(stats_type))
				{
					value *= 10f;
				}
				return (int)Math.Round(value, 0);
			}
		}
		return 0;
	}

	/// <summary>
	/// A type outside the object's range logs an error and counts as 0 instead of being read.
	/// </summary>
	private static int getStatValue(StatsType stat_type, IStats item_stats)
	{
		if (stat_type < item_stats.firstStat || stat_type > item_stats.lastStat)
		{
			Dbg.logErr("StatsController.getStatValue()   incorrect stat_type {0}", stat_type);
			return 0;
		}
		return item_stats.getStat(stat_type);
	}

	/// <summary>
	/// Reads the stat without the range check that getStatValue makes.
	/// </summary>
	private static ushort getStatValueUshort(StatsType stat_type, IStats item_stats)
	{
		return (ushort)item_stats.getStat(stat_type);
	}

	/// <summary>
	/// Maps each type to its label string from StatsS; an unknown type logs an error and gets an
	/// empty title.
	/// </summary>
	public static string getStatName(StatsType stats_type)
	{
		string result;
		switch (stats_type)
		{
		case StatsType.HEALTH:
			result = StatsS.HEALTH;
			break;
		case StatsType.MANA:
			result = StatsS.MANA;
			break;
		case StatsType.DAMAGE:
			result = StatsS.ATACK;
			break;
		case StatsType.ARMOR:
			result = StatsS.DEFENSE;
			break;
		case StatsType.ACCURACY:
			result = StatsS.ACCURACY;
			break;
		case StatsType.INITIATIVE:
			result = StatsS.INITIATIVE;
			break;
		case StatsType.MAGIC_ARMOR:
			result = StatsS.DEF_FROM_MAGIC;
			break;
		case StatsType.CRIT:
			result = StatsS.CHANCE_OF_CRIT;
			break;
		case StatsType.CRIT_SIZE:
			result = StatsS.SIZE_OF_CRIT;
			break;
		case StatsType.AGILITY:
			result = StatsS.AGILITY;
			break;
		case StatsType.VAMP:
			result = StatsS.VAMPIRISM;
			break;
		case StatsType.MANA_BURN:
			result = StatsS.BURNING_OF_MANA;
			break;
		case StatsType.BLADE_MAIL:
			result = StatsS.BLADE_MAIL;
			break;
		case StatsType.HEALTH_REGEN:
			result = StatsS.REGEN_OF_HEALTH;
			break;
		case StatsType.MANA_REGEN:
			result = StatsS.REGEN_OF_MANA;
			break;
		case StatsType.HEALTH_REGEN_AURA:
			result = StatsS.AURA_REGEN_OF_HEALTH;
			break;
		case StatsType.MANA_REGEN_AURA:
			result = StatsS.AURA_REGEN_OF_MANA;
			break;
		case StatsType.DAMAGE_AURA:
			result = StatsS.AURA_OF_ATACK;
			break;
		case StatsType.ARMOR_AURA:
			result = StatsS.AURA_OF_DEF;
			break;
		case StatsType.VAMP_AURA:
			result = StatsS.AURA_OF_VAMPIRISM;
			break;
		case StatsType.UNIT_POWER:
			result = StatsS.UNIT_POWER;
			break;
		default:
			Dbg.logErr("StatsController.getName()   incorrect stats_type {0}", stats_type);
			result = string.Empty;
			break;
		}
		return result;
	}
}
