/*
 * Binds two stepped sliders to the saved graphics quality mode and frame-rate setting. On Awake
 * and on each language change, the sliders get their titles, their step labels and the name of the
 * handler each one messages. The handlers save the new value and apply it right away. On every
 * enable, the sliders are set from the saved values at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class SettingGraphics : MonoBehaviour {
    public tk2dSteppedSlider slider_quality_mode;
    public tk2dSteppedSlider slider_quality_fps;
    // Use this for initialization
    void Awake() {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnEnable() {
        StartCoroutine(setValuesCoroutine());
    }

    /// <summary>
    /// Slider positions are set at the end of the enabling frame rather than inside OnEnable
    /// itself.
    /// </summary>
    System.Collections.IEnumerator setValuesCoroutine() {
        yield return new WaitForEndOfFrame();
        setValues();
    }

    void setValues() {
        // Steps map one to one onto quality mode values through a byte cast; for example, step 2
        // stores and applies the mode whose value is 2.
        slider_quality_mode.initSteppedSliderValue((byte)LocalSave.qualityMode);
        slider_quality_fps.initSteppedSliderValue(LocalSave.qualityFPS);
    }

    /// <summary>
    /// The method is called by name when the slider moves, so the string must match a handler on
    /// this object exactly, including the Chance spelling.
    /// </summary>
    void initializeSlider(tk2dSteppedSlider slider, string method_name, string title_name, int step_count, System.Collections.Generic.List<string> string_value, bool inverse = false) {
        slider.SendMessageTarget = gameObject;
        slider.SendMessageOnScrollMethodName = method_name;
        slider.initializeSlider(title_name, step_count, string_value, inverse);
    }


    void onChanceQualityMode(int value_int) {
        Dbg.logFormat("SettingGraphics.onChanceQualityMode( value_int {0} )", value_int);
        LocalSave.qualityMode = (GraphicsQualityMode)((byte)value_int);
        GraphicsQuality.setQualityMode(LocalSave.qualityMode);
    }

    void onChanceQualityFPS(int value_int) {
        Dbg.logFormat("SettingGraphics.onChanceQualityFPS( value_int {0} )", value_int);
        LocalSave.qualityFPS = value_int;
        GraphicsQuality.setQualityFPS(LocalSave.qualityFPS);
    }

    void onChangeLanguage() {
        System.Collections.Generic.List<string> list_val = new System.Collections.Generic.List<string>();
        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_1);
        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_2);
        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_3);
        // The step count comes from the label list, four for quality mode and three for FPS, and
        // the list is cleared and reused for the next slider.
        initializeSlider(slider_quality_mode, "onChanceQualityMode", SettingsS.DLG_SETTING_CONT_0_SLIDER_0_TITLE, list_val.Count, list_val, false);
        list_val.Clear();

        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_1_VALUE_0);
        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_1_VALUE_1);
        list_val.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_1_VALUE_2);
        initializeSlider(slider_quality_fps, "onChanceQualityFPS", SettingsS.DLG_SETTING_CONT_0_SLIDER_1_TITLE, list_val.Count, list_val, false);
        list_val.Clear();

    }
}
