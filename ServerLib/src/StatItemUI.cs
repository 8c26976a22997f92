using UnityEngine;

/// <summary>
/// One row of the stats list: the stat's name, its value and its bonus.
/// </summary>
public class StatItemUI : MonoBehaviour
{
    public tk2dTextMesh tkTitle;
    public tk2dTextMesh tkValue;
    public tk2dTextMesh tkValuePlus;
    public StatsType stats_type = StatsType.NO_STAT;

    /// <summary>
    /// The bonus shows only when there is one.
    /// </summary>
    public void initStat(StatsExpanded stats_expanded, float tween_time)
    {
        gameObject.SetActive(true);
        stats_type = stats_expanded.stats_type;
        tkTitle.text = stats_expanded.title;
        tkValue.text = stats_expanded.string_value;
        tkValuePlus.text = stats_expanded.value_bonus != 0f ? stats_expanded.string_value_bonus : string.Empty;
    }

    public void initStatHeroInfo(StatsExpanded stats_expanded, float tween_time) { initStat(stats_expanded, tween_time); }
    public void initStatHeroTooltip(StatsExpanded stats_expanded, float tween_time) { initStat(stats_expanded, tween_time); }

    public void initStatInvictusArmor(StatValuePair stat_value_pair, float tween_time)
    {
        initStat(new StatsExpanded(0, (int)stat_value_pair.value, stat_value_pair.stat), tween_time);
    }
}
