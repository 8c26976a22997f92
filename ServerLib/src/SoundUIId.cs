/// <summary>
/// Lists the UI sound identifiers, numbered from 0 in declaration order. NO_SOUND_ID is 0 and
/// BIRDS_001 is 41, so LAST is 42, the count of entries before it, and can bound loops or arrays.
/// </summary>
public enum SoundUIId
{
	NO_SOUND_ID,
	CLICK_01,
	CLICK_02,
	CLICK_CLOSE,
	DLG_OPEN,
	DLG_CLOSE,
	DLG_BANK_OPEN,
	DLG_SHOP_OPEN,
	TOOLTIP_OPEN,
	INSERT_AMULET,
	INSERT_ITEM,
	HERO_LEVEL_UP,
	DRAG_HERO,
	DROP_HERO,
	APPEAR_HERO,
	CLICK_HERO_01,
	CLICK_ERROR,
	BATTLE_CHEST_FALL,
	BATTLE_CHEST_OPEN,
	AMULET_PICK,
	AMULET_WHOOSH,
	BATTLE_START_01,
	BATTLE_START_02,
	BATTLE_START_04,
	UI_NEW_STAR,
	UI_NEW_COLOR_STAR,
	UI_Coin_01,
	UI_Coin_02,
	UI_Coin_03,
	UI_Coin_04,
	UI_Coin_05,
	UI_Coin_06,
	UI_Coin_07,
	UI_CRAFT_01,
	UI_CRAFT_02,
	UI_CRAFT_03,
	UI_MENU_04,
	UI_MAP_CLICK_01,
	UI_MAIN_CHEST,
	UI_ENERGY,
	UI_SKILLS,
	BIRDS_001,
	LAST
}
