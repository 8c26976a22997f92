/// <summary>
/// Guild locations numbered as offsets from LOC_GUILDS_FIRST, background at 1 through flag at 7.
/// COUNT equals LAST, 7, which matches the entry count only because numbering starts at 1.
/// </summary>
public enum GUILDS_LOCATION
{
	LOC_GUILDS_FIRST = 1,

	LOC_GUILDS_BACKGROUND            = LOC_GUILDS_FIRST,
	LOC_GUILDS_CLAN_TRACK          = LOC_GUILDS_FIRST + 1,
	LOC_GUILDS_BANK             = LOC_GUILDS_FIRST + 2,
	LOC_GUILDS_SHOP      = LOC_GUILDS_FIRST + 3,
	LOC_GUILDS_ALTAR        = LOC_GUILDS_FIRST + 4,
	LOC_GUILDS_CLAN_INFO          = LOC_GUILDS_FIRST + 5,
	LOC_GUILDS_GUILDS_FLAG           = LOC_GUILDS_FIRST + 6,
	
	LOC_GUILDS_LAST = LOC_GUILDS_GUILDS_FLAG,
	COUNT           = LOC_GUILDS_LAST
};
