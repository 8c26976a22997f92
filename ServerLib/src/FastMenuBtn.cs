/// <summary>
/// Quick-menu buttons with explicit values zero to seven, person first and settings last.
/// </summary>
public enum FastMenuBtn
{
	BTN_PERSON = 0,
	BTN_BANK_CRYSTAL = 1,
	BTN_BANK_GOLD = 2,
	BTN_BRIGADE = 3,
	BTN_RUNES = 4,
	BTN_TASKS = 5,
	BTN_QUESTS = 6,
	BTN_SETTING = 7
}
