using UnityEngine;

/// <summary>
/// A skill's icon with its level.
/// </summary>
public class SkillItemBaseUI : MonoBehaviour
{
    public tk2dTextMesh tk_level;

    public void initSkillItem(UnitSkill unit_skill)
    {
        setLevel(unit_skill.level);
    }

    public void setLevel(short level)
    {
        tk_level.text = level.ToString();
    }
}
