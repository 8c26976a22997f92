/*
 * Starts a boss battle from the mission entrance and, when the start button can't be used,
 * explains why in a tooltip. A start closes every open dialog and shows the battle loading screen,
 * but only when BossesModel reports that the battle started. The explanation comes from the first
 * reason that matches, and in the cooldown case a coroutine keeps the tooltip's countdown current.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BossBattleMissionEntrance : MonoBehaviour{
    public void startBossBattle() {
        Dbg.log("BossMissionEntrance.startBossBattle()", true);
        if (BossesModel.startBossBattle()) {
            Managers.dlgManager().CloseAllDlg(); 
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);
        }
    }

    /// <summary>
    /// The checks run in order and only the first match shows a tip; if none of them match, nothing
    /// is shown.
    /// </summary>
    public void showWhyCantStartBattle(tk2dUIItem uiitem) {
        Dbg.log("BossMissionEntrance.showWhyCantStartBattle()", true);
        if (MissionModel.brigadeNoUnits()) {
            Managers.tipManager().AddTooltipInfo(String.Format(BaseS.NOT_ENOUGH_HEROES_IN_SQUAD_BTN,
                                                               DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE), uiitem);
        } else if (GlobalCache.p_viewer.bosses.gotMaxBossesPrizeToday()) {
            Managers.tipManager().AddTooltipInfo(DialogsS.PANEL_BOSS_CANT_FIGHT_BY_PRIZES, uiitem);
        } else if (GlobalCache.p_viewer.bosses.isPrizeGotDelay()) {
            StartCoroutine(showBtnOkTip(uiitem));
        }
    }

    /// <summary>
    /// Only the Minutes and Seconds parts of the span are formatted: 2 min 5 s gives 2 and 5. The
    /// loop ends once no tip is open or the delay is over.
    /// </summary>
    IEnumerator showBtnOkTip(tk2dUIItem uiitem) {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        Bosses bosses = GlobalCache.p_viewer.bosses;
        TimeSpan ts = bosses.timeSpanToNextBossFight();
        TooltipDynamicInfoUI tip =
            Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.DLG_PREPARE_BOSS_MESSAGE_TYPE1, 
                                                               ts.Minutes, ts.Seconds), uiitem);
        yield return wfs;
        while (Managers.tipManager().AnyTipOpened && GlobalCache.p_viewer.bosses.isPrizeGotDelay()) {
            ts = bosses.timeSpanToNextBossFight();
            tip.setMessage(string.Format(DialogsS.DLG_PREPARE_BOSS_MESSAGE_TYPE1,
                                         ts.Minutes, ts.Seconds));
            yield return wfs;
        }
    }
}
