/*
 * Shows one stat with the amount a single soul adds to it. When its child button is clicked, it
 * asks UnitsModel.upParamsBySoul to raise that stat for the unit in the character edit panel. Only
 * if that call returns true does it raise the UI event and animate: the plus-value object is moved
 * with a duplicate toward the matching stat in the params part while that stat's value pulses. A
 * language change only marks the text stale, and the text is rebuilt on the next OnEnable.
 */
using System;
using UnityEngine;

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
		
		// Runs with whatever stats_type holds when Awake runs, so the item shows a stat before any
		// caller sets one.
		setStatsUper(stats_type);

		// The handler is removed only on destroy, so it keeps firing while the object is disabled
		// and only sets a flag.
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
	}

	void OnDestroy()
	{
		SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
	}

	void onChangeLanguage()
	{
		was_changed_language = true;
	}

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

		// The list is scrolled to 0 before the target position is read, so the move aims at where
		// the stat sits after the scroll.
		part.setValueScrollTo(0);

		float animate_time = CharEditAnimateConst.instance.animate_time_stats_up_by_soul;

		GameObject go_copy = statItemUI.tkValuePlus.gameObject;
		
		tk2dTextMesh tk_value = part.getStatItemByStatsType(stats_type).tkValue;
		
		Vector3 to_pos = tk_value.transform.position;

		// Example: with an animate time of 0.9 s the move takes 0.6 s, and each of the pulse's two
		// phase times is 0.15 s.
		float move_time = animate_time * 2/3;


		TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.moveDuplicate(go_copy, go_copy.transform.position, to_pos, move_time, 0, true, null));


		TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tk_value.gameObject, 1f, 1.8f, animate_time/6, animate_time/6, move_time, 0, null));

	}




	public void setStatsUper(StatsType stats_type)
	{
		this.stats_type = stats_type;
		// The per-soul gain is cast to int, which drops any fraction (2.7 becomes 2).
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
