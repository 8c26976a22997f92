/// <summary>
/// A unit's skill in a battle: the catalogue's skill, its level and cooldown.
/// </summary>
public class BattleSkillBase
{
    public SkillItemId skill_item_id;
    public short level;
    public byte cooldown;

    public void fromBytes(MyBinaryReader bytes)
    {
        skill_item_id = (SkillItemId)bytes.ReadUInt16();
        level = bytes.ReadInt16();
    }

    public SkillItem skillItem { get { return GlobalCache.getSkillItem(skill_item_id); } }
    public bool noCooldown { get { return cooldown == 0; } }
    public bool canBeUsedOnImmune { get { return skillItem.use_params.canBeUsedOnImmune; } }
    public bool canBeUsedBoth { get { return skillItem.use_params.isOnBoth; } }
    public bool canBeUsedOnAlly { get { return skillItem.use_params.isOnAlly; } }
    public bool canBeUsedOnEnemy { get { return skillItem.use_params.isOnEnemy; } }
    /// <summary>
    /// A skill used on allies restores their health.
    /// </summary>
    public bool isRestoringHealthOnTarget { get { return skillItem.use_params.isOnAlly; } }
    public string skillName { get { return skill_item_id.ToString(); } }
}
