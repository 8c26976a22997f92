/*
 * Toggles the audio mute and shows the mute state through the icon and the button name;
 * use_yellow_icon switches to a second pair of icon sprites.
 */
using UnityEngine;

public class BtnOnOffSound : MonoBehaviour {
    tk2dSlicedSprite spr_icon;
    ButtonScript btn_base;

    public bool use_yellow_icon;

    #region unity mono method
    void Awake() {
        spr_icon = transform.Find("ButtonGraphic/Icon").GetComponent<tk2dSlicedSprite>();
        
        btn_base = GetComponent<ButtonScript>();
        btn_base.action_click += onBtnClick;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        onChangeLanguage();
    }

    void onBtnClick() { Managers.audioManager().setVolumeMute(!Managers.audioManager().volumeMute); }
    /// <summary>
    /// The button is redrawn on enable because mute events are subscribed only while enabled, so a
    /// change made while disabled would otherwise be missed.
    /// </summary>
    void OnEnable() { 
        setStateBtn();
        
        UIEventManager.muteAudio += onMuteAudio;
    }
    void OnDisable() {
        UIEventManager.muteAudio -= onMuteAudio;
    }

#endregion unity mono method

    void onMuteAudio(bool is_mute) {
        setStateBtn();
    }

    void setStateBtn() { 
        string skin_name = null;
        if (use_yellow_icon) {
            skin_name = Managers.audioManager().volumeMute ? "Ic_42" : "Ic_41";
        } else {
            skin_name = Managers.audioManager().volumeMute ? "Btn_Settings_03" : "Btn_Settings_09";
        }
        Managers.spriteHelper().setSpriteMainLit(spr_icon, skin_name);
        
        setBtnName();
    }

    /// <summary>
    /// The name is refreshed as well as the tooltip, because its localized string also depends on
    /// the mute state.
    /// </summary>
    void onChangeLanguage() {
        setBtnName();
        btn_base.setDesc(true, DialogsS.TOOLTIP_ON_OFF_SOUND);
    }

    void setBtnName() { 
        btn_base.setName(Managers.audioManager().volumeMute ? SettingsS.DLG_PREPARE_SETTING_BTN_SOUND_ON : SettingsS.DLG_PREPARE_SETTING_BTN_SOUND_OFF);
    }
} // end of BtnOnOffSound
