/// <summary>
/// Ushort offer codes: a zero default, then 2 through 6, with 1 left unnamed.
/// </summary>
public enum BasicOfferId : ushort
{
	BOI_DEFAULT = 0x0,
	BOI_2 = 0x2,
	BOI_3,
	BOI_4,
	BOI_5,
	BOI_6
}
