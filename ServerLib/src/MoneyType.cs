/// <summary>
/// Currency kind stored as a byte: gold is zero, crystals one.
/// </summary>
public enum MoneyType : byte
{
    MONEY_GOLD = 0,
    MONEY_CRYSTALS,
}
