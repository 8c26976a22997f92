using UnityEngine;

/// <summary>
/// The skills of the unit whose hit it is: a tap on one chooses it for the next hit (or drops it).
/// </summary>
public class BattleSkillsPanelUI : MonoBehaviour
{
    public BattleSkillBase selected_skill;

    public string selectedSkillName { get { return selected_skill == null ? string.Empty : selected_skill.skillName; } }

    public void showSkills(BattleUnit unit)
    {
        selected_skill = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            bool has_skill = unit != null && BattleModel.isInViewerTeam(unit.teamIdx) && i < unit.skills.skills.Count;
            transform.GetChild(i).gameObject.SetActive(has_skill);
            if (has_skill)
                transform.GetChild(i).GetComponent<ButtonScript>().setName(unit.skills.skills[i].skillName);
        }
    }

    public void onSkillClick(int idx)
    {
        BattleSkillBase skill = CurState.cur_battle_processor.curUnit.skills.skills[idx];
        selected_skill = selected_skill == skill || !skill.noCooldown ? null : skill;
        Managers.battlePanel().state.setTextStateSub(selected_skill != null, true, selected_skill != null && selected_skill.canBeUsedOnEnemy);
    }
}
