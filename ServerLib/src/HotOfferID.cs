/// <summary>
/// Ushort offer ids: zero default, cheap ones from 1001, expensive ones from 1101, four each.
/// </summary>
public enum HotOfferId : ushort
{
	HOI_DEFAULT     = 0,

	HOI_CHEAP_1		= 1001,
	HOI_CHEAP_2		= 1002,
	HOI_CHEAP_3		= 1003,
	HOI_CHEAP_4		= 1004,

	HOI_EXPENSIVE_1 = 1101,
	HOI_EXPENSIVE_2 = 1102,
	HOI_EXPENSIVE_3 = 1103,
	HOI_EXPENSIVE_4 = 1104,
};
