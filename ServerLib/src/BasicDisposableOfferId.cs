/// <summary>
/// Ushort offer codes, where BDOI_FIRST and BDOI_LAST alias the ends of the 0x66–0x6A range.
/// </summary>
public enum BasicDisposableOfferId : ushort
{
	BDOI_DEFAULT = 0x0,
	BDOI_2 = 0x66,
	BDOI_FIRST = 0x66,
	BDOI_3 = 0x67,
	BDOI_4 = 0x68,
	BDOI_5 = 0x69,
	BDOI_6 = 0x6A,
	BDOI_LAST = 0x6A
}
