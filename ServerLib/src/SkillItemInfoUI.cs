using UnityEngine;

/// <summary>
/// A skill's icon in the hero screen's row; a tap opens the skill-up list, the sign shows it can be
/// raised.
/// </summary>
public class SkillItemInfoUI : SkillItemBaseUI
{
    private void Awake()
    {
        GetComponent<tk2dUIItem>().OnClick += () => Managers.charEditPanel().animator.skills_animator.animateActiveSkillsUp();
    }

    public void refreshSignIcon(UnitHero unit, UnitSkill unit_skill)
    {
        GetComponentInChildren<SignIconUI>(true).initSignIcon(UnitsModel.canUnitSkillUp(unit_skill.improveCost, unit_skill.level, unit).Contains(UnitsModel.SkillUpState.CAN));
    }

    public void activateFon(bool is_active)
    {
    }
}
