/*
 * Shows a hero's souls: avatars, the soul count, and stat buttons that raise a stat by soul, plus
 * a find button that opens the find-soul dialog. Awake is guarded and runs lazily from
 * setUnitHero; it wires the button and subscribes to language and stat-by-soul events. After a
 * stat is raised by soul, the panel is rebuilt from the stored unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulsPartUI : MonoBehaviour
{
    private List<SoulAvaUI>         soul_avas      = new List<SoulAvaUI>();
    private List<ParamsUperBySoulUI> uper_by_soul_list = new List<ParamsUperBySoulUI>();
    private ButtonScript            btn_find_souls;
    private tk2dTextMesh            txt_find_soul;
    private tk2dTextMesh            txt_souls;
    private UnitHero                unit;
    private bool                    was_awaked;

	private void Awake()
	{
		if (was_awaked)
			return; 

        GetComponentsInChildren(soul_avas);
        GetComponentsInChildren(uper_by_soul_list);
		
		btn_find_souls = 												transform.Find("SoulContent/FindContent/ButtonFindSoul").GetComponentInChildren<ButtonScript>();
		txt_find_soul = 												transform.Find("SoulContent/FindContent/FindSoulLabel").GetComponentInChildren<tk2dTextMesh>();
		txt_souls = 													transform.Find("SoulContent/UpperContent/HeroSoul/SoulCount").GetComponentInChildren<tk2dTextMesh>();
		
		btn_find_souls.action_click += 									onFindSoulClick;

		UIEventManager.heroInfoUpStatBySoul += 							heroInfoUpStatBySoul;
		SkyViewEventManager.onChangeLanguage += 						onChangeLanguage;
		
		// The current language's texts are applied at once rather than only after a change.
		onChangeLanguage();
		
		was_awaked = 													true;
	}

	private void heroInfoUpStatBySoul(StatsType stats_type)
	{
		// This reuses the stored unit, so setUnitHero must already have run.
		setUnitHero(unit);
	}

	private void onChangeLanguage()
	{
		btn_find_souls.setName(CharEditS.BUTTON_FIND_SOULS);
		txt_find_soul.text = CharEditS.SOUL_LABEL;
	}
	
	public void setUnitHero(UnitHero unit)
	{
		if (!was_awaked)
			Awake();

		this.unit = unit;
        foreach (SoulAvaUI ava in soul_avas)
		{
			ava.initAva(unit.barrackItemId);
		}

        int souls_count = SoulModel.soulsCount(unit.barrackItemId);
        foreach (ParamsUperBySoulUI stat in uper_by_soul_list)
		{
			// Each button is interactive only when the unit can raise that button's stat by soul.
			stat.setButtonInteractive(UnitsModel.canUpParamBySoul(unit, stat.stats_type));
		}
		
		txt_souls.text = 							string.Format("x{0}", souls_count);
		// A count of 0 shows "x0" in red, and any positive count shows in white.
		txt_souls.textureGradient = 				souls_count>0 ? (int)TextGradient.WHITE : (int)TextGradient.RED;
	}

	private void onFindSoulClick()
	{
		Managers.dlgManager().addDlgFindSoul(unit.barrackItemId);
	}
}
