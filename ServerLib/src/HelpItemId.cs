/// <summary>
/// Eight help items numbered zero to seven; LAST_HELP_ITEM_ID aliases HELP_ITEM_7, so count is last
/// plus one.
/// </summary>
public enum HelpItemId : byte
{
	HELP_ITEM_0 = 0,
	HELP_ITEM_1,
	HELP_ITEM_2,
	HELP_ITEM_3,
	HELP_ITEM_4,
	HELP_ITEM_5,
	HELP_ITEM_6,
	HELP_ITEM_7,
	LAST_HELP_ITEM_ID = HELP_ITEM_7,
};
