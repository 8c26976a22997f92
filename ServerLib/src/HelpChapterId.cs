/// <summary>
/// Byte-backed help chapters, zero unknown, then battle through shop items as one to six.
/// </summary>
public enum HelpChapterId : byte
{
	UNKNOWN	= 0,

	BATTLE,
	HEROES,
	RESOURCES,
	RUNES,
	LOCATION,
	SHOPITEMS
}
