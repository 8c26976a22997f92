/// <summary>
/// The kind of a passive skill, a byte of its catalogue record.
/// </summary>
public enum PASSIVE_SUBTYPE : byte
{
}
