/// <summary>
/// The kind of a rune, a byte of its catalogue record.
/// </summary>
public enum RuneType : byte
{
    RUNE_SIMPLE, RUNE_COMPLEX, RUNE_RARE, RUNE_EPIC, RUNE_LEGENDARY, RUNE_COMPLEX_PART, RUNE_THING
}
