using UnityEngine;

/// <summary>
/// A skill's cooldown in battle turns.
/// </summary>
public class SkillUpCoolDownUI : MonoBehaviour
{
    public tk2dTextMesh tk_cooldown;

    public void init(SkillItemId skill_item_id, short level)
    {
        tk_cooldown.text = GlobalCache.getSkillItem(skill_item_id).cooldown.ToString();
    }
}
