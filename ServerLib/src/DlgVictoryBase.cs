/*
 * Common part of the battle result dialogs. Awake reads the result text and the button row from
 * fixed child paths. setBattleResult fills gold and experience from a PersonResult, decides win or
 * loss by the viewer's team, and counts crystals from the current battle's mission awards. Closing
 * the dialog also calls onSubmitBattleFinished on the battle controller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result dialogs' common part: won or lost, the gold and experience got, the heroes' experience,
/// and the buttons shown after the animations.
/// </summary>
public class DlgVictoryBase : DlgBase
{
    protected const float ANIM_TIME = 0.3f;
    protected const float DELAY_TIME = 0.2f;

    protected tk2dTextMesh tm_result;
    protected GameObject go_btns_cont;
    protected int crystal_count;
    bool is_win;

    protected override void Awake()
    {
        tm_result = transform.Find("ContentDlg/TextResult").GetComponent<tk2dTextMesh>();
        go_btns_cont = transform.Find("ContentDlg/Buttons").gameObject;
        btn_ok.action_click += closeDlg;
        base.Awake();
    }

    /// <summary>
    /// The crystals are those of the battle's awards.
    /// </summary>
    public void setBattleResult(BattleResult b_result, PersonResult person_result)
    {
        is_win = BattleModel.isInViewerTeam(b_result.team_won);
        transform.Find("ContentDlg/ContentMoney/TextValue").GetComponent<tk2dTextMesh>().text = person_result.received_gold.ToString();
        transform.Find("ContentDlg/ContentExp/TextValue").GetComponent<tk2dTextMesh>().text = person_result.received_exp.ToString();
        // Reset on each call so results do not add up. On a loss it stays 0; on a win it sums the
        // crystal awards, so awards of 10 and 5 crystals give 15, and other award types are
        // skipped.
        crystal_count = 0;
        if (is_win)
            foreach (TaskAwardBase award in CurState.cur_battle_base.battle_awards.mission_awards)
                if (award.task_award_type == TaskAwardType.TAT_CRYSTAL) crystal_count += award.count;
        // Called here because the title depends on is_win, which is only known now.
        onChangeLanguage();
    }

    protected void showUnitsExp(List<UnitResult> units)
    {
        foreach (UnitResult unit in units)
            Dbg.logFormat("DlgVictoryBase.showUnitsExp()   unit {0} exp {1}", unit.unit_user_id, unit.received_exp);
    }

    public override void closeDlg()
    {
        base.closeDlg();
        Managers.battleController().onSubmitBattleFinished();
    }

    protected override void onChangeLanguage()
    {
        setTitle(is_win ? DialogsS.DLG_VICTORY_TITLE_WIN : DialogsS.DLG_VICTORY_TITLE_DEFEAT);
        btn_ok.setName(BaseS.OK);
    }
}
