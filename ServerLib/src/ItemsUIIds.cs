/// <summary>
/// The list items the dialogs spawn; each names its prefab.
/// </summary>
public enum ItemsUIIds
{
	CHOOSE_SERVER,
	AWARD_BASE_ITEM,
	TASK_ITEM,
	RAID_BATTLE_AWARDS,
	CHAT_CHANNEL_ELEMENT,
	CHAT_MESSAGE_ELEMENT,
	HELP_ITEM_NAME
}
