/// <summary>
/// Ids of rune items; NO_RUNEITEM_ID, zero, means no rune.
/// </summary>
public enum RuneItemId : short
{
    NO_RUNEITEM_ID = 0,
}
