/*
 * Shows the result of a regular battle. A win shows the gained experience and the spawned award
 * list, a loss shows an advice text, and missions also show star and points progress.
 * setBattleResult drives each part of the display. Award items are spawned into a pooled grid and
 * despawned again on close. Closing a mission that gave crystals queues the passed-mission award
 * dialog before this one closes.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DlgVictoryMission : DlgVictoryBase {
    MissionStarUI mission_star_ui;
    PointsBarUI mission_points_bar;

    tk2dTextMesh tm_prizes_title;
    tk2dTextMesh tm_no_prize;
    tk2dTextMesh tm_advices;
    tk2dUIScrollableArea scroll;
    GridLayout gl_award;
    GameObject content_defeat;
    GameObject content_prize;
    GameObject content_hero;

    override protected void Awake() {
        mission_star_ui = transform.Find("ContentDlg/MissionStars").GetComponent<MissionStarUI>();
        mission_points_bar = transform.Find("ContentDlg/MissionPointsBar").GetComponent<PointsBarUI>();
        tm_prizes_title = transform.Find("ContentDlg/ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>();
        tm_no_prize = transform.Find("ContentDlg/ContentPrize/TextPrizeAdvices").GetComponent<tk2dTextMesh>();
        tm_advices = transform.Find("ContentDlg/ContentDefeat/TextPrizeAdvices").GetComponent<tk2dTextMesh>();
        scroll = transform.Find("ContentDlg/ContentPrize/ScrollRect").GetComponent<tk2dUIScrollableArea>();
		gl_award = scroll.contentContainer.GetComponent<GridLayout>();

		content_defeat = transform.Find("ContentDlg/ContentDefeat").gameObject;
        content_prize = transform.Find("ContentDlg/ContentPrize").gameObject;
        content_hero = transform.Find("ContentDlg/ContentHero").gameObject;
        base.Awake();
    }

    public void setBattleResult(BattleResult b_result) {
        base.setBattleResult(b_result, b_result.persons[0]);
        BattleBase bb = CurState.cur_battle_base;
        bool is_you_win = BattleModel.isInViewerTeam(b_result.team_won);
        setActiveContentForWin(is_you_win);
        if (is_you_win) {
            showUnitsExp(b_result.units);
            showPrizes(bb.battle_awards);
        } else {
            showLosingContent();
        }
        // The star widgets are hidden first and turned back on only for missions that have stars.
        mission_star_ui.gameObject.SetActive(false);
        mission_points_bar.gameObject.SetActive(false);
        if (bb.isMission) {
            setMissionStars(b_result.mission_points, is_you_win);
        }
    }

    /// <summary>
    /// The defeat panel on one side and the prize and hero panels on the other are never shown at
    /// the same time.
    /// </summary>
    void setActiveContentForWin(bool is_you_win) {
        content_defeat.SetActive(!is_you_win);
        content_prize.SetActive(is_you_win);
        content_hero.SetActive(is_you_win);
    }
    /// <summary>
    /// While cur_points is still below the points needed for the current star, the bar animates
    /// from the points before this battle up to cur_points. For example, 40 now, 15 added and 60
    /// needed gives a bar from 25 to 40 of 60.
    /// </summary>
    void setMissionStars(short add_points, bool is_p_viewer_won) {
        MissionId mission_id = ((BattleMission)CurState.cur_battle_base).mission_id;
        bool has_stars_in_mission = MissionModel.hasMissionStars(mission_id.map_id, mission_id.mission_id);
        mission_star_ui.gameObject.SetActive(has_stars_in_mission);
        if (!has_stars_in_mission) {
            return;
        }
        FightMissionDoneInfo fmdi = GlobalCache.p_viewer.getMissionDoneInfo(mission_id.map_id, mission_id.mission_id);
        short cur_points = fmdi.curPoints;
        short needed_points_for_star = fmdi.neededPointsForCurStar;
        if (cur_points < needed_points_for_star) {
            mission_points_bar.gameObject.SetActive(true);
            mission_points_bar.setPointsBar(cur_points - add_points, needed_points_for_star, cur_points,
                                            ANIM_TIME, DELAY_TIME);
        }
        // On a win, when cur_points is below add_points, or equals it with exactly one star shown,
        // the star count is lowered by one and the star tween starts from it. For example, 2
        // stars, 3 points now and 10 added gives 1.
        byte view_stars = fmdi.view_stars;
        if (is_p_viewer_won) {
            if(cur_points < add_points ||
               (view_stars == 1 && cur_points == add_points)) {
                --view_stars;
                mission_star_ui.tweenResources(view_stars, 0.5f);
            }
        }
        mission_star_ui.setStars(view_stars, false);
    }

    /// <summary>
    /// One award item is spawned for each mission award. The grid's child count then decides
    /// between the awards title and the no-prize text, so with no awards only the no-prize text
    /// shows.
    /// </summary>
    void showPrizes(BattleAwards battle_awards) {
        scroll.gameObject.SetActive(true);
        foreach (TaskAwardBase award in battle_awards.mission_awards) {
            GameObject ab_go = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform);
            AwardBaseUI award_ui = ab_go.GetComponent<AwardBaseUI>();
            award_ui.initAward(award, 0);
        }
        gl_award.updatePosAndContentLength(scroll, true);
        bool has_awards = gl_award.childCount > 0;
        tm_no_prize.gameObject.SetActive(!has_awards);
        tm_prizes_title.gameObject.SetActive(has_awards);
    }

    /// <summary>
    /// A mission that has never been passed uses its help string. Every other case, including an
    /// empty help string or a battle that isn't a mission, falls back to the general defeat advice.
    /// </summary>
    void showLosingContent() {
        HumanPerson viewer = GlobalCache.p_viewer;
        MoneyInfo money = viewer.money;
        string first_mission_advice = null;
        if (CurState.cur_battle_base.isMission) {
            MissionId mission_id = ((BattleMission)CurState.cur_battle_base).mission_id;
            if (MissionModel.isFightMissionPassedAtLeastOnce(mission_id.map_id, mission_id.mission_id)) {
                tm_advices.text = AdvicesFactory.defeatAdvice(viewer.getLevel, 
                                                              viewer.brigadeUnitsCount, 
                                                              money.gold_money,
                                                              money.crystal_money);
            } else {
                first_mission_advice = HelpManagerCommon.getHelpStringByMissionIdx(mission_id);
                tm_advices.text = first_mission_advice;
            }
        }
        if (string.IsNullOrEmpty(first_mission_advice)) {
            tm_advices.text = AdvicesFactory.defeatAdvice(viewer.getLevel, 
                                                          viewer.brigadeUnitsCount, 
                                                          money.gold_money,
                                                          money.crystal_money);
        }
    }

    /// <summary>
    /// Steps through the advice list kept by AdvicesFactory.
    /// </summary>
    void nextAdvice() {
        tm_advices.text = AdvicesFactory.getNextDefeatAdvice();
    }

    void prevAdvice() {
        tm_advices.text = AdvicesFactory.getPrevDefeatAdvice();
    }

    /// <summary>
    /// The award dialog is queued only for a mission that gave crystals, using the viewer's current
    /// view_stars for that mission; a crystal_count of 0 skips it.
    /// </summary>
    public override void closeDlg() {
        BattleBase bb = CurState.cur_battle_base;
        if (bb != null && bb.isMission && crystal_count > 0) {
            MissionId mission_id = ((BattleMission)CurState.cur_battle_base).mission_id;
            FightMissionDoneInfo fmdi =
                GlobalCache.p_viewer.getMissionDoneInfo(mission_id.map_id, mission_id.mission_id);
            Managers.dlgManager().addDlgAwardPassedMission(mission_id, fmdi.view_stars, crystal_count);
        }
        closeThisDlg();
    }

    /// <summary>
    /// Despawns the pooled award items before the base close, so the next display starts with none
    /// of them left in the grid.
    /// </summary>
    void closeThisDlg() {
        despawnItems(gl_award);  
        base.closeDlg();
    }

    protected override void onChangeLanguage() {
        tm_prizes_title.text = DialogsS.DLG_VICTORY_AWARDS;
        tm_no_prize.text = DialogsS.DLG_VICTORY_AWARDS_NONE;
        base.onChangeLanguage();
    }
}
