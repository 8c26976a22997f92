/*
 * Opens the battle menu dialog on click. It also opens it when the application reports a pause,
 * unless the GUI is blocked for loading.
 */
using UnityEngine;

public class BtnMenuBattle : MonoBehaviour {
    ButtonScript btn_base;

    #region unity mono method
    void Awake() {
        btnBase.action_click += onBtnClick;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        onChangeLanguage();
    }
    #endregion unity mono method

    void onBtnClick() { showPauseMenuDlg(); }
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && !Managers.blockedGUI().isBlockedLoading)
            showPauseMenuDlg();
    }

    void showPauseMenuDlg() { Managers.dlgManager().AddDlgBattleMenu(); }

    void onChangeLanguage() { btnBase.setDesc(true, DialogsS.TOOLTIP_MENU_BATTLE); }

    public ButtonScript btnBase { get { if (btn_base == null) btn_base = GetComponent<ButtonScript>(); return btn_base; } }
} // end of BtnMenuBattle
