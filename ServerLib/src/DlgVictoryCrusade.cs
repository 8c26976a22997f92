/*
 * Shows the result of a crusade battle. The viewer's units appear one by one with their HP and MP,
 * then the buttons appear. A win shows the mission number and a loss shows an advice text.
 * setBattleResult drives the display and passes the first person to the shared victory dialog. The
 * avatars come from a pool found once in Awake, and all of them are hidden before each display.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class DlgVictoryCrusade : DlgVictoryBase {
    tk2dTextMesh tm_mission_num;
    tk2dTextMesh tm_advices;
    AvaContentCrusade[] crusade_avas;
    GridLayout gl_crusade_avas;

    override protected void Awake() {
        tm_mission_num = transform.Find("ContentDlg/ContentPrize/TextMissionNumber").GetComponent<tk2dTextMesh>();
        tm_advices = transform.Find("ContentDlg/ContentPrize/TextAdvice").GetComponent<tk2dTextMesh>();

        gl_crusade_avas = transform.Find("ContentDlg/ContentHeroHpMp/HeroHpMp").GetComponent<GridLayout>();
        crusade_avas = gl_crusade_avas.GetComponentsInChildren<AvaContentCrusade>(true);
        Array.ForEach(crusade_avas, delegate(AvaContentCrusade x) { x.gameObject.SetActive(false); });
        base.Awake();
    }

    /// <summary>
    /// Win or loss is decided by whether the winning team is the viewer's team.
    /// </summary>
    public void setBattleResult(BattleResult b_result) {
        base.setBattleResult(b_result, b_result.persons[0]);
        showUnitsHPMP(b_result.units);
        if (BattleModel.isInViewerTeam(b_result.team_won)) {
            showPrizes();
        } else {
			showLosingContent();
        }
    }

    /// <summary>
    /// Walks the battle's unit order and gives each viewer unit that has a result slot the next
    /// free avatar, so crusade_avas needs at least as many entries as there are such units.
    /// </summary>
    void showUnitsHPMP(List<UnitResult> units_result) {
        go_btns_cont.SetActive(false);

        BattleUnitsHolder units_order = CurState.cur_battle_processor.units_order;
        sbyte viewer_unit_num = -1;
        Array.ForEach(crusade_avas, delegate(AvaContentCrusade x) { x.gameObject.SetActive(false); });
        for (byte idx = 0; idx < units_order.Count; ++idx) {
            BattleUnit bu = units_order[idx];
            if (BattleModel.isInViewerTeam(bu.teamIdx)) {
                if (bu != null && idx < units_result.Count) {
                    ++viewer_unit_num;
                    AvaContentCrusade ava = crusade_avas[viewer_unit_num];
                    // Each avatar waits one DELAY_TIME longer than the one before it; the first
                    // one (index 0) appears after 2*DELAY_TIME + ANIM_TIME.
                    float delay_time = (viewer_unit_num + 1) * DELAY_TIME + DELAY_TIME + ANIM_TIME;
                    ava.setUnitHero(GlobalCache.p_viewer.findUnit(bu.unitUserId));
                    StartCoroutine(TweenUI.waitTimeAndDoFuncWithParams(delay_time, animateAva, ava.gameObject));
                }
            }
        }
        // Skipped when no viewer unit was found, in which case the index is still -1.
        if (viewer_unit_num != -1) {
            gl_crusade_avas.updatePos(viewer_unit_num, false);
        }
        // Buttons appear with the last avatar's reveal; with three avatars (index 2) that is
        // 4*DELAY_TIME + ANIM_TIME.
        float btns_delay_time = (viewer_unit_num + 1) * DELAY_TIME + DELAY_TIME + ANIM_TIME;
		StartCoroutine(TweenUI.setActiveObj(go_btns_cont, true, btns_delay_time));
    }

    void showPrizes() {
        tm_mission_num.gameObject.SetActive(true);
        tm_advices.gameObject.SetActive(false);
        tm_result.gameObject.SetActive(false);
        int cur_crusade_mission = 10;
        tm_mission_num.text = string.Format(DialogsS.DLG_VICTORY_CRUSADE_MISSION_NUM, 
                                             CrusadeModel.lastCrusadeMissionId(), cur_crusade_mission);
    }

    /// <summary>
    /// The advice is chosen from the viewer's level, brigade size, gold and crystals.
    /// </summary>
    void showLosingContent() {
        tm_mission_num.gameObject.SetActive(false);
		tm_advices.gameObject.SetActive(true);
        tm_result.gameObject.SetActive(true);
        tm_result.text = DialogsS.ADVICE_DEFEAT_MAKE_HEROES_STRONG;
		HumanPerson viewer = GlobalCache.p_viewer;
		MoneyInfo money = viewer.money;		
        tm_advices.text = AdvicesFactory.defeatAdvice(viewer.getLevel, 
                                                      viewer.brigadeUnitsCount, 
                                                      money.gold_money,
                                                      money.crystal_money);
    }

    /// <summary>
    /// Takes the avatar object as the first callback parameter, shows it and plays a scale tween.
    /// </summary>
    void animateAva(object[] params_callback) {
        GameObject ava = (GameObject)params_callback[0];
        ava.SetActive(true);
        StartCoroutine(TweenUI.tweenScaleGameObj(ava, 0.5f, 0.65f, 0.3f));
    }
}
