/// <summary>
/// A skill of a hero at its level; value, duration and the next level's cost come from the catalogue.
/// </summary>
public class UnitSkill
{
    public SkillItemId skill_item_id;
    public short level;

    public void fromBytes(MyBinaryReader bytes)
    {
        skill_item_id = (SkillItemId)bytes.ReadUInt16();
        level = bytes.ReadInt16();
    }

    private SkillItem skillItem { get { return GlobalCache.getSkillItem(skill_item_id); } }
    public int improveCost { get { return skillItem.improveCost(level); } }
    public float getValue { get { return skillItem.getValue(level); } }
    public byte getDuration { get { return skillItem.duration; } }
}
