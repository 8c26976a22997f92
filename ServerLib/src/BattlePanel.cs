using UnityEngine;

/// <summary>
/// The battle's panel: its state lines, the chosen skill, the statistics at the end.
/// </summary>
public class BattlePanel : SingletonMonoBehaviour<BattlePanel>
{
    public BattlePanelUIState state { get { return GetComponentInChildren<BattlePanelUIState>(true); } }
    public BattleSkillsPanelUI skills { get { return GetComponentInChildren<BattleSkillsPanelUI>(true); } }
    public BattleStatsUI stats { get { return GetComponentInChildren<BattleStatsUI>(true); } }
}
