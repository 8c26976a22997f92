using System;
using UnityEngine;

/// <summary>
/// Button that spends a soul to raise one stat of the current hero, previewing the gain per soul.
/// </summary>
public class ParamsUperBySoulUI : MonoBehaviour
{
	bool was_changed_language = false;

	StatItemUI stat_item;
	ButtonScript btn_params_uper;

	public StatsType stats_type = StatsType.NO_STAT;

	StatItemUI statItemUI
	{
		get
		{
			if(stat_item == null)
			{
				stat_item = GetComponentInChildren<StatItemUI>();
			}

			return stat_item;
		}
	}

	ButtonScript btnParamsUper
	{
		get 
		{
			if (btn_params_uper == null)
			{
				btn_params_uper = GetComponentInChildren<ButtonScript>();
			}
			
			return btn_params_uper;
		}
	}

	void Awake()
	{
		btnParamsUper.action_click += onUpClick;
		
		setStatsUper(stats_type);

		// The handler is never removed, so it keeps firing while the object is disabled and only
		// sets a flag.
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
	}

	void onChangeLanguage()
	{
		was_changed_language = true;
	}

	/// <summary>
	/// Labels are rebuilt on the next enable, not while the object is hidden.
	/// </summary>
	void OnEnable()
	{
		if(was_changed_language)
		{
			setStatsUper(stats_type);
			was_changed_language = false;
		}
	}

	void onUpClick()
	{
		// Does nothing if the model turns down the upgrade, for example when there are no souls.
		if(!UnitsModel.upParamsBySoul(Managers.charEditPanel().getUnit, stats_type))
		{
			return;
		}

		UIEventManager.heroInfoUpStatBySoul(stats_type);

		doAnimateStatUp();
	}






	void doAnimateStatUp()
	{
		ParamsPart part = Managers.charEditPanel().params_part;

		// Scrolls the stats list to the top so the target value is on screen before its position
		// is read.
		part.setValueScrollTo(0);

		float animate_time = CharEditAnimateConst.instance.animate_time_stats_up_by_soul;

		// A duplicate of the "+value" label flies to the hero's stat value over the first two
		// thirds of the animation; the value then pulses to 1.8x. Example: time 0.9 gives a 0.6
		// flight, then 0.15 up and 0.15 down.
		GameObject go_copy = statItemUI.tkValuePlus.gameObject;
		
		tk2dTextMesh tk_value = part.getStatItemByStatsType(stats_type).tkValue;
		
		Vector3 to_pos = tk_value.transform.position;

		float ddd = animate_time * 2/3;


		// Runs on the shared manager so the tweens survive if this object is disabled.
		TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.moveDuplicate(go_copy, go_copy.transform.position, to_pos, ddd, 0, true, null));


		TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tk_value.gameObject, 1f, 1.8f, animate_time/6, animate_time/6, ddd, 0, null));

	}




	public void setStatsUper(StatsType stats_type)
	{
		this.stats_type = stats_type;
		// Preview shows the value of one soul as the plus part over a base of 0.
		setStatsUper(new StatsExpanded(0, (int)SoulModel.getValueUperParamsPerOneSoul(stats_type), stats_type));
	}
	
	public void setButtonInteractive(bool is_interactive)
	{
		btnParamsUper.setInteractive(is_interactive);
	}
	
	void setStatsUper(StatsExpanded stats_expanded)
	{
		statItemUI.initStatHeroInfo(stats_expanded, 0f);
	}


}

public class StatisticsBar : MonoBehaviour 
{
	tk2dSlicedSprite	spr_bar;
	
	const int	MAX_WIDTH = 100;
	const float MAX_TIME = 1.0f;
	const float DELAYED_START = 0.0f;

	const int MIN_WIDTH = 1;

	void Awake()
	{
		spr_bar = GetComponent<tk2dSlicedSprite>();
	}

	/// <summary>
	/// Returns the final width in bar units. A negative max becomes 0; a positive value over a 0
	/// max comes out as infinity, which the ratio cap turns into a full bar.
	/// </summary>
	public float setBar(int val, int max_val = 1000, int max_width = MAX_WIDTH, float max_time = MAX_TIME, float min_width = MIN_WIDTH, float delayed_start = DELAYED_START)
	{
		if(max_val < 0)
			max_val = 0;
		
		if(val < 0)
			val = 0;
		
		float ratio = val / (float)max_val;

		if(val == 0)
			ratio = 0f;

		if(ratio > 1)
			ratio = 1f;

		setBarWidth(ratio, max_width, max_time, min_width, delayed_start);

		return ratio*max_width;
	}

	private void setBarWidth(float ratio, int max_width, float max_time, float min_width, float delayed_start)
	{

		float new_width = ratio * max_width;

		// Always keeps at least 1 unit visible; the animation time grows with the ratio, so a full
		// bar takes the whole max_time.
		if(new_width < 1)
			new_width = 1;

		StartCoroutine(TweenUI.tweenBar(spr_bar, min_width , new_width, ratio * max_time, delayed_start));
		
	}
}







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

		onChangeLanguage();
	}

	void onChangeLanguage()
	{
		title_text.text	= DialogsS.DLG_CALL_HERO_SOUL_PART_TITLE;

		btn_find.setName(DialogsS.DLG_CALL_HERO_SOUL_PART_BUTTON_FIND);
	}


	void clickFind()
	{
		Managers.dlgManager().addDlgFindSoul(barrack_item_id);
	}

	public void init(BarrackItemId barrack_item_id, bool is_for_payments)
	{
		this.barrack_item_id = barrack_item_id;

		btn_find.gameObject.SetActive(!is_for_payments);

		byte need_soul_count	= BarrackItem.neededSoulsForBuy(barrack_item_id);
		short cur_soul			= GlobalCache.p_viewer.soulsCount(barrack_item_id);

		soul_bar.setPointsBar(cur_soul, need_soul_count, 0, 0f, 0f);

		soul_ava.initAva(barrack_item_id);

		soul_text.text = string.Format(DialogsS.DLG_CALL_HERO_SOUL_PART_SOUL_TEXT, need_soul_count, HeroStrings.getHeroInfo(barrack_item_id).name, cur_soul);
	}
}
