/*
 * Cycles the battle speed on a button, then shows, applies and saves it. The saved speed is loaded
 * at Awake and applied once all players are ready, except during a tutorial.
 */
using UnityEngine;

public class BtnSpeedBattle : MonoBehaviour {
    float battle_speed_cur = 1.5f; tk2dTextMesh txt_btn_label;

    #region unity mono methods
    void Awake() {
        txt_btn_label = gameObject.GetComponentInChildren<tk2dTextMesh>();
        battle_speed_cur = LocalSave.battle_speed;
        txt_btn_label.text = string.Format("x{0:0.0}", battle_speed_cur);
        GetComponent<ButtonScript>().setDesc(true, DialogsS.TOOLTIP_SPEED_BATTLE);

        ClientEventManagerBattle.onAllPlayersReady += onAllPlayersReady;
    }

    void onAllPlayersReady(byte cur_unit_idx) {
        if (!Managers.tutorialManager().playTutorial)
            setBtnSpeedBattle();
    }
    #endregion unity mono methods

    public void onBtnClick() {
        battle_speed_cur += 0.5f;
        setBtnSpeedBattle();
    }

    void setBtnSpeedBattle() {
        // Each click adds 0.5 and anything outside 1 to 2 becomes 1, so speeds cycle 1.0, 1.5,
        // 2.0, then 2.5 resets to 1.0; an out-of-range saved value is reset here too.
        if (battle_speed_cur < 1f || battle_speed_cur > 2f) battle_speed_cur = 1f;
        txt_btn_label.text = string.Format("x{0:0.0}", battle_speed_cur);

        Managers.battleController().initBattleSpeed(battle_speed_cur);

        LocalSave.battle_speed = battle_speed_cur;
    }
} // end of BtnSpeedBattle
