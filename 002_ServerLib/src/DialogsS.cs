using DORDAVIO.Serialization.XML;

/// <summary>
/// Dialog strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class DialogsS
{
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_NAME;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_REGION;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_PING;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_LEVEL;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_BTN_NAME;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_BTN_NAME2;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_TYPE_FULL;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_TYPE_OVERPOPULATED;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_TYPE_NOTWORK;
    [DORDAVIOXmlTranslatable] public static string DLG_CHOOSE_SERVER_TYPE_RECOMMENDED;

    [DORDAVIOXmlTranslatable] public static string DLG_ERROR_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_ERROR_BTN_OK;
    [DORDAVIOXmlTranslatable] public static string DLG_ERROR_BTN_CANCEL;

    [DORDAVIOXmlTranslatable] public static string TOOLTIP_ON_OFF_SOUND;
}
