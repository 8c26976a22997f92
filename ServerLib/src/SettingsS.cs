/*
 * Holds the settings screens' texts as public static strings, each marked with
 * DORDAVIOXmlTranslatable from the XML serialization library; a field stays null until a strings
 * file sets it. Slider texts come in groups: a TITLE, then VALUE_0, VALUE_1 and so on, one text
 * for each position of the slider.
 */
using DORDAVIO.Serialization.XML;

/// <summary>
/// Settings strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class SettingsS
{
    /// <summary>
    /// Format: {0} is the server name.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_S_NAME;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_BTN_NAME;

    /// <summary>
    /// Two texts for the sound button, one for each of its states.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_SETTING_BTN_SOUND_ON;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_SETTING_BTN_SOUND_OFF;

    // Graphics: quality mode (GraphicsQualityMode order) and frame rate.
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_0_TITLE;
    /// <summary>
    /// Slider 0 has four value texts, VALUE_0 to VALUE_3, while slider 1 (frame rate) has three.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_2;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_3;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_1_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_1_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_1_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_0_SLIDER_1_VALUE_2;

    // Main: on/off flags (0 off, 1 on) and the notifications mode (NotificationsMode order).
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_1_TITLE;
    /// <summary>
    /// Sliders 1 to 4 have two value texts each, and slider 5 alone has three.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_1_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_1_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_2_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_2_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_2_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_3_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_3_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_3_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_4_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_4_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_4_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_5_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_5_VALUE_0;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_5_VALUE_1;
    [DORDAVIOXmlTranslatable] public static string DLG_SETTING_CONT_2_SLIDER_5_VALUE_2;
}
