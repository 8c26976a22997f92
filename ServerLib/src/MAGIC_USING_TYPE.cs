/// <summary>
/// How a skill's magic is used, a byte of its catalogue record.
/// </summary>
public enum MAGIC_USING_TYPE : byte
{
}
