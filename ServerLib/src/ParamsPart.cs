using UnityEngine;

/// <summary>
/// The hero screen's stats list: the unit's power and stats in a scrolled StatItemContent.
/// </summary>
public class ParamsPart : MonoBehaviour
{
    public tk2dUIScrollableArea scroll;
    private StatItemContent content;

    private void Awake()
    {
        content = GetComponentInChildren<StatItemContent>(true);
    }

    public void init(UnitHero unit)
    {
        content.initStatsHeroInfo(StatsController.getPowerAndAllUnitStats(unit));
    }

    public StatItemUI getStatItemByStatsType(StatsType stats_type)
    {
        StatItemUI item;
        for (int i = 0; (item = content.getStatItemByIdx(i)).stats_type != stats_type; i++) { }
        return item;
    }

    public void setValueScrollTo(float value)
    {
        scroll.Value = value;
    }
}
