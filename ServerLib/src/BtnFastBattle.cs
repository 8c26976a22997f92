/*
 * Toggles autobattle from a button and keeps its icon in step with the battle's flag, rereading
 * CurState.autobattle_mode on enable and whenever the autobattle-flag event fires.
 */
using UnityEngine;

public class BtnFastBattle : MonoBehaviour {
    tk2dSlicedSprite spr_icon;
    ButtonScript btn_base;
    bool is_auto_battle;

    #region unity mono method
    void Awake() {
        spr_icon = transform.Find("ButtonGraphic/Icon").GetComponent<tk2dSlicedSprite>();
        // Goes through the lazy btnBase getter, so the ButtonScript is fetched here even before
        // the field is set.
        btnBase.action_click += onBtnClick;

        ClientEventManagerBattle.onBattleAutobattleFlag += onBattleAutobattleFlag;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        onChangeLanguage();
    }

    void onBtnClick() {
        // The local flag and icon flip only when BattleModel accepts the change; a refused request
        // leaves the button as it was.
        if (BattleModel.setAutobattle(!is_auto_battle)) {
            is_auto_battle = !is_auto_battle;
            setBtnAutoFight(is_auto_battle);
        }
    }

    void OnEnable() {
        is_auto_battle = CurState.autobattle_mode;
        setBtnAutoFight(is_auto_battle);
    }

    void onBattleAutobattleFlag() {
        is_auto_battle = CurState.autobattle_mode;
        setBtnAutoFight(is_auto_battle);
    }
    #endregion unity mono method

    void setBtnAutoFight(bool enabled) {
        var skin_name = enabled ? "Btn_Settings_06" : "Btn_Settings_05";
        Managers.spriteHelper().setSpriteMainLit(spr_icon, skin_name);
    }

    void onChangeLanguage() { btnBase.setDesc(true, DialogsS.TOOLTIP_AUTOBATTLE); }

    public ButtonScript btnBase { get { if (btn_base == null) btn_base = GetComponent<ButtonScript>(); return btn_base; } }
} // end of BtnFastBattle
