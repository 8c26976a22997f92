public enum SkillItemId : ushort
{
}
