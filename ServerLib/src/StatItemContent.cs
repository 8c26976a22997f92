/*
 * Fills a fixed set of child StatItemUI rows from a list of stats, one row per entry, using one of
 * four StatItemUI init methods. calcActiveStats collects the rows once, including inactive ones,
 * and clamps the count to the number of rows. It also deactivates the rows past that count; rows
 * within the count are not reactivated here. Example: 3 stats and 5 rows fill rows 0 to 2, hide
 * rows 3 and 4 and return 3. Stats beyond the last row are ignored.
 */
using UnityEngine;
using System.Collections.Generic;


public class StatItemContent : MonoBehaviour
{

	List<StatItemUI> stat_items;

	public void initStats(List<StatsExpanded> stats_expanded, float tween_time = 0f)
	{
		int length = calcActiveStats(stats_expanded.Count);
		
		for (int i = 0; i < length; i++)
		{
			stat_items[i].initStat(stats_expanded[i], tween_time);
		}
	}

	public int initStatsHeroInfo(List<StatsExpanded> stats_expanded, float tween_time = 0.2f)
	{
		int length = calcActiveStats(stats_expanded.Count);

		for (int i = 0; i < length; i++)
		{
			stat_items[i].initStatHeroInfo(stats_expanded[i], tween_time);
		}

		return length;
	}

	public int initStatsHeroTooltip(List<StatsExpanded> stats_expanded, float tween_time = 0f)
	{
		int length = calcActiveStats(stats_expanded.Count);

		for (int i = 0; i < length; i++)
		{
			stat_items[i].initStatHeroTooltip(stats_expanded[i], tween_time);
		}

		return length;
	}

	public int initStatsInvictusArmor(List<StatValuePair> stats_value_pair, float tween_time = 0.2f)
	{
		int length = calcActiveStats(stats_value_pair.Count);
		
		for (int i = 0; i < length; i++)
		{
			stat_items[i].initStatInvictusArmor(stats_value_pair[i], tween_time);
		}
		
		return length;
	}

	public StatItemUI getStatItemByIdx(int idx)
	{
		return stat_items[idx];
	}

	private int calcActiveStats(int stats_expanded_count)
	{

		if(stat_items == null)
		{
			stat_items = new List<StatItemUI>();
			GetComponentsInChildren<StatItemUI>(true, stat_items);
		}

		int length = Mathf.Clamp(stats_expanded_count, 0, stat_items.Count);

		for (int j = length; j < stat_items.Count; j++)
		{
			stat_items[j].gameObject.SetActive(false);
		}

		return length;
	}
}
