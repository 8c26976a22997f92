/// <summary>
/// A skill's name and its description with its value and duration.
/// </summary>
public static class SkillStrings
{
    public static InfoStrings getBattleSkillInfo(SkillItemId skill_item_id, float value, byte duration)
    {
        return new InfoStrings { name = string.Format(CharEditS.SKILL_NAME, (int)skill_item_id), descr = string.Format(CharEditS.SKILL_DESCR, value, duration) };
    }
}
