/*
 * Shows a chest reward's hero soul avatar with its count, and on press shows a tooltip filled with
 * that hero's description and name.
 */
using UnityEngine;

/// <summary>
/// Chest reward icon with a soul count; a press shows the hero's tooltip.
/// </summary>
public class ChestSoulItemUI : MonoBehaviour 
{
	SoulAvaUI soul_ava;
	tk2dTextMesh tm_count;

	tk2dUIItem ui_item;

	BarrackItemId barrack_item_id;

	void Awake()
	{
		soul_ava = GetComponentInChildren<SoulAvaUI>();
		tm_count = GetComponentInChildren<tk2dTextMesh>();

		ui_item = GetComponent<tk2dUIItem>();

		ui_item.OnDown += onDown;
	}

	/// <summary>
	/// Needs Awake to have run first, since it uses the child components found there; onDown later
	/// looks up the stored id.
	/// </summary>
	public void init(BarrackItemId barrack_item_id, int soul_count)
	{
		this.barrack_item_id = barrack_item_id;

		soul_ava.initAva(barrack_item_id);

		tm_count.text = string.Format("x{0}", soul_count);
	}

	void onDown()
	{
		InfoStrings hero_info = HeroStrings.getHeroInfo(barrack_item_id);
		
		Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.TOOLTIP_SOUL_PREPARED_BATTLE_2, hero_info.descr, hero_info.name), ui_item);
	}






}
