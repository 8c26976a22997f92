/*
 * Binds five stepped sliders, with two or three steps each, to saved battle camera, brigade
 * display and notification settings. Awake and every language change rebuild the titles and labels
 * and set, by string, the handler each slider messages. Each handler logs the step index and
 * stores it in LocalSave without applying it anywhere else. On every enable, slider positions are
 * restored from the saved values at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SettingMain : MonoBehaviour {
    public tk2dSteppedSlider slider_shake_battle_camera;
    public tk2dSteppedSlider slider_blur_battle_camera;

    public tk2dSteppedSlider slider_brigade_icon_sign;
    public tk2dSteppedSlider slider_brigade_fire;
    public tk2dSteppedSlider slider_notifications_mode;

	// Use this for initialization
	void Awake () {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void onChangeLanguage() {
        List<string> list_val = new List<string>();

        //battle camera shaking
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_1_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_1_VALUE_1);
        // The handler name is matched at run time, so it must equal one of the public method names
        // below; a misspelled name is not caught when compiling.
        initializeSlider(slider_shake_battle_camera, "onChanceShakeBattleCamera", SettingsS.DLG_SETTING_CONT_2_SLIDER_1_TITLE, list_val.Count, list_val, false);
        list_val.Clear();
        //blur_battle_camera
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_2_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_2_VALUE_1);
        initializeSlider(slider_blur_battle_camera, "onChanceBlurBattleCamera", SettingsS.DLG_SETTING_CONT_2_SLIDER_2_TITLE, list_val.Count, list_val, false);
        list_val.Clear();

        // brigade icon sign
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_3_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_3_VALUE_1);
        initializeSlider(slider_brigade_icon_sign, "onChanceBrigadeIconSign", SettingsS.DLG_SETTING_CONT_2_SLIDER_3_TITLE, list_val.Count, list_val, false);
        list_val.Clear();
        // brigade fire vfx
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_4_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_4_VALUE_1);
        initializeSlider(slider_brigade_fire, "onChanceBrigadeFire", SettingsS.DLG_SETTING_CONT_2_SLIDER_4_TITLE, list_val.Count, list_val, false);
        list_val.Clear();
        // notifications_mode
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_5_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_5_VALUE_1);
        list_val.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_5_VALUE_2);
        // Three labels give three steps, indexes 0 to 2, which onChangeNotificationMode casts to
        // NotificationsMode.
        initializeSlider(slider_notifications_mode, "onChangeNotificationMode", SettingsS.DLG_SETTING_CONT_2_SLIDER_5_TITLE, list_val.Count, list_val, false);
        list_val.Clear();
    }

    /// <summary>
    /// Points the slider's scroll message at this object and the named method, then builds its
    /// title and steps; inverse is passed through unchanged.
    /// </summary>
    void initializeSlider(tk2dSteppedSlider slider, string method_name, string title_name,int step_count, List<string> string_value, bool inverse = false) {
        slider.SendMessageTarget = gameObject;
        slider.SendMessageOnScrollMethodName = method_name;
        slider.initializeSlider(title_name, step_count, string_value, inverse);
    }

    void OnEnable() {
        // Restarts on each enable, so slider positions match values saved while the panel was
        // hidden.
        StartCoroutine(setValuesCoroutine());
    }



    /// <summary>
    /// Each handler stores the raw step index, for example 1 for the second label, with no range
    /// check.
    /// </summary>
    public void onChanceShakeBattleCamera(int valueInt) {
        Dbg.logFormat("SettingMain.onChanceShakeBattleCamera( valueInt {0} )", valueInt);
        LocalSave.shake_battle_camera = valueInt;
    }

    public void onChanceBlurBattleCamera(int valueInt) {
        Dbg.logFormat("SettingMain.onChanceBlurBattleCamera( valueInt {0} )", valueInt);
        LocalSave.blur_battle_camera = valueInt;
    }

    public void onChanceBrigadeIconSign(int valueInt) {
        Dbg.logFormat("SettingMain.onChanceBrigadeIconSign( valueInt {0} )", valueInt);
        LocalSave.brigade_icon_sign = valueInt;
    }

    public void onChanceBrigadeFire(int valueInt) {
        Dbg.logFormat("SettingMain.onChanceBrigadeFire( valueInt {0} )", valueInt);
        LocalSave.brigade_fire = valueInt;
    }

    public void onChangeNotificationMode(int valueInt) {
        Dbg.logFormat("SettingMain.onChangeNotificationMode( valueInt {0} )", valueInt);
        // The step index is cast straight to the enum, so the label order must follow the enum's
        // value order.
        LocalSave.notificationsMode = (HOGNotifications.NotificationsMode)valueInt;
    }

    System.Collections.IEnumerator setValuesCoroutine() {
        yield return new WaitForEndOfFrame();
        setValues();
    }

    /// <summary>
    /// Reverses the handlers: each saved int, and the notifications enum as an int, becomes a
    /// slider step.
    /// </summary>
    void setValues() {
        slider_shake_battle_camera.initSteppedSliderValue(LocalSave.shake_battle_camera);
        slider_blur_battle_camera.initSteppedSliderValue(LocalSave.blur_battle_camera);
        slider_brigade_icon_sign.initSteppedSliderValue(LocalSave.brigade_icon_sign);
        slider_brigade_fire.initSteppedSliderValue(LocalSave.brigade_fire);
        slider_notifications_mode.initSteppedSliderValue((int)LocalSave.notificationsMode);
    }
}
