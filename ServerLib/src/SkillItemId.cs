/// <summary>
/// Skill ids as unsigned 16-bit numbers; SkillStrings formats them as int.
/// </summary>
public enum SkillItemId : ushort
{
}
