/*
 * Lets the player arrange the crusade squad, building on the shared brigade editor. Crusade events
 * are subscribed while the dialog is enabled: a change in crusades won or started today closes it,
 * and updates to unit state or the brigade redraw it. Each brigade change is written back to
 * CrusadeModel and announced through UIEventManager. The OK button starts the crusade battle and
 * is usable only while the brigade holds a living unit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DlgChangeCrusadeBrigade : DlgChangeBrigadeBase {

    override protected void Awake() {
        base.Awake();
        btn_ok.onDownUIItem += onDownBtnBattle;
    }

    override protected void OnEnable() {
        ClientEventManagerCrusade.onCrusadeWonCount += onCrusadeWonCount;
        ClientEventManagerCrusade.onCrusadesStartedToday += onCrusadesStartedToday;
        ClientEventManagerCrusade.onCrusadeUnitsState += onCrusadeUnitsState;
        ClientEventManagerCrusade.onCrusadePlayerBrigade += onCrusadePlayerBrigade;
        base.OnEnable();
        CrusadeModel.deleteDeadUhsFromBrigade();
    }

    override protected void OnDisable() {
        base.OnDisable();
        ClientEventManagerCrusade.onCrusadeWonCount -= onCrusadeWonCount;
        ClientEventManagerCrusade.onCrusadesStartedToday -= onCrusadesStartedToday;
        ClientEventManagerCrusade.onCrusadeUnitsState -= onCrusadeUnitsState;
        ClientEventManagerCrusade.onCrusadePlayerBrigade -= onCrusadePlayerBrigade;
    }

    /// <summary>
    /// Rebuilds from the viewer's crusade state in this order: reserve list, brigade, then the OK
    /// button state.
    /// </summary>
    override protected void draw() {
        reserve_uhs = GlobalCache.p_viewer.getCrusadeReserveUhs();
        setBrigade(GlobalCache.p_viewer.crusade.player_brigade);
        setReserve();    
        checkBtnOk();
    }

    /// <summary>
    /// The crusade comparer sorts last, so its order decides the final reserve order.
    /// </summary>
    override protected void sortReserve() {
        base.sortReserve();
        reserve_uhs.Sort(CrusadeBarracksComparer.Instance.Compare);
    }

    override protected bool canBarrackItemIdFight(BarrackItemId barrack_item_id) {
        return base.canBarrackItemIdFight(barrack_item_id) 
            && CrusadeModel.isUnitStateAlive(barrack_item_id);
    }

    override protected void drawAvaContentBase(AvaContentBase acb, UnitHero uh) {
        base.drawAvaContentBase(acb, uh);
        ((AvaContentCrusade)acb).setUnitHero(uh);
    }

    /// <summary>
    /// A press on a unit that isn't alive is ignored unless the pressed avatar is a team avatar, so
    /// such units can't be picked up from the reserve.
    /// </summary>
    override protected IEnumerator down(Vector2 screen_finger_pos, Vector2 object_finger_pos) {
        if (!CrusadeModel.isUnitStateAlive(down_uh) && !is_down_acb_team_acb) {
            yield break;
        }
        yield return base.down(screen_finger_pos, object_finger_pos);
    }

    override protected void changeBrigade() {
        base.changeBrigade();
        setCrusadeBrigade();
        UIEventManager.crusadeBrigadeChanged();
    }

    /// <summary>
    /// Re-sorted after the base move so that the returned unit takes its place in crusade order,
    /// then saved.
    /// </summary>
    override protected void putToReserve() {
        base.putToReserve();
        reserve_uhs.Sort(CrusadeBarracksComparer.Instance.Compare);
        setCrusadeBrigade();
        UIEventManager.crusadeBrigadeChanged();
    }

    /// <summary>
    /// brigade_set is refilled from the edited list and passed to CrusadeModel, then the OK button
    /// is checked again.
    /// </summary>
    void setCrusadeBrigade() {
        brigade_set.setBrigade(brigade_uhs);
        CrusadeModel.setCrusadeBrigade(brigade_set);
        checkBtnOk();
    }

    void onCrusadeWonCount(byte won_count) {
        closeDlg();
    }

    void onCrusadesStartedToday(byte crusades_started_today) {
        closeDlg();
    }

    void onCrusadeUnitsState() {
        draw();
    }

    void onCrusadePlayerBrigade() {
        draw();
    }

    /// <summary>
    /// OK is usable only while CrusadeModel finds at least one living unit in the brigade.
    /// </summary>
    void checkBtnOk() {
        btn_ok.setInteractive(CrusadeModel.hasAnyAliveUhInBrigade());
    }

    void onDownBtnBattle(tk2dUIItem uiitem) {
        Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_HEROES_IN_SQUAD, uiitem);
    }

    override protected void onBtnClickOk() {
        if (CrusadeModel.startCrusadeBattle()) {
            Managers.dlgManager().CloseAllDlg();
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);
        }
    }

    override protected void onChangeLanguage() {
        setTitle(DialogsS.DLG_PREPARE_CRUSADE_BATTLE);
        btn_ok.setName(BaseS.TO_BATTLE);
        tm_team_name.text = BaseS.YOURSQUAD;
        tm_brigade_empty.text = BaseS.NO_HEROES_IN_RESERVE;
    }

    /// <summary>
    /// Returns the first living reserve unit with the given melee flag; reserve_acbs is indexed in
    /// step with reserve_uhs. Returns null when none match.
    /// </summary>
    public Transform reservedTransformByIsMelee(bool is_melee) {
        for (int i = 0; i < reserve_uhs.Count; ++i) {
            if (CrusadeModel.isUnitStateAlive(reserve_uhs[i])) {
                if (reserve_uhs[i].isMelee == is_melee) {
                    return reserve_acbs[i].transform;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only positions from POS_N1 to POS_N5 map to a slot; any other value returns null.
    /// </summary>
    public Transform brigadeTransformByPos(UnitPos unit_pos) {
        for (UnitPos pos = UnitPos.POS_N1; pos <= UnitPos.POS_N5; ++pos) {
            if (pos == unit_pos) {
                return brigade_acbs[(int)pos].transform;
            }
        }
        return null;
    }
}
