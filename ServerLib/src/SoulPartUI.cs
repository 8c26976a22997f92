/*
 * Shows one hero's soul progress. Awake finds the title and soul texts, the avatar, the points bar
 * and the find button, wires the button and subscribes to language changes. init then stores the
 * hero and fills the bar and text with the current and needed soul counts, so it relies on Awake
 * having run first.
 */
using UnityEngine;

public class SoulPartUI : MonoBehaviour 
{
	tk2dTextMesh title_text;
	tk2dTextMesh soul_text;
	SoulAvaUI soul_ava;
	PointsBarUI soul_bar;
	ButtonScript btn_find;

	BarrackItemId barrack_item_id;

	void Awake()
	{
		title_text		= transform.Find("TitleText").GetComponent<tk2dTextMesh>();
		soul_text		= transform.Find("FonSoulForText/SoulText").GetComponent<tk2dTextMesh>();
		soul_ava		= GetComponentInChildren<SoulAvaUI>();
		soul_bar		= GetComponentInChildren<PointsBarUI>();

		btn_find		= GetComponentInChildren<ButtonScript>();
		btn_find.action_click += clickFind;

		soul_bar.init(true, true, false, false, false, true);

		SkyViewEventManager.onChangeLanguage += onChangeLanguage;

		// Called once here, so the title and button name are set before any language change
		// happens.
		onChangeLanguage();
	}

	void onChangeLanguage()
	{
		title_text.text	= DialogsS.DLG_CALL_HERO_SOUL_PART_TITLE;

		btn_find.setName(DialogsS.DLG_CALL_HERO_SOUL_PART_BUTTON_FIND);
	}


	void clickFind()
	{
		// Uses the hero stored by init; before init it is the enum's default value.
		Managers.dlgManager().addDlgFindSoul(barrack_item_id);
	}

	public void init(BarrackItemId barrack_item_id, bool is_for_payments)
	{
		this.barrack_item_id = barrack_item_id;

		// In the payments use the find button is hidden.
		btn_find.gameObject.SetActive(!is_for_payments);

		byte need_soul_count	= BarrackItem.neededSoulsForBuy(barrack_item_id);
		short cur_soul			= GlobalCache.p_viewer.soulsCount(barrack_item_id);

		soul_bar.setPointsBar(cur_soul, need_soul_count, 0, 0f, 0f);

		soul_ava.initAva(barrack_item_id);

		// Arguments: {0} is the souls needed, {1} the hero's name and {2} the souls the viewer
		// has.
		soul_text.text = string.Format(DialogsS.DLG_CALL_HERO_SOUL_PART_SOUL_TEXT, need_soul_count, HeroStrings.getHeroInfo(barrack_item_id).name, cur_soul);
	}
}
