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

    // Hero screen (issue 9)
    [DORDAVIOXmlTranslatable] public static string DLG_CALL_HERO_SOUL_PART_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_CALL_HERO_SOUL_PART_BUTTON_FIND;
    [DORDAVIOXmlTranslatable] public static string DLG_CALL_HERO_SOUL_PART_SOUL_TEXT;
    [DORDAVIOXmlTranslatable] public static string DLG_FIND_SOUL_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_FIND_SOUL_PLACES;
    [DORDAVIOXmlTranslatable] public static string DLG_NEED_VIP_FOR_POINTS_SUB_TITLE;
    [DORDAVIOXmlTranslatable] public static string TOOLTIP_SOUL_PREPARED_BATTLE_2;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_SKILL_POINTS_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_SKILL_POINTS_BTN;
    [DORDAVIOXmlTranslatable] public static string DLG_NEED_MONEY_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_NEED_MONEY_TEXT;
    [DORDAVIOXmlTranslatable] public static string DLG_NEED_VIP_TITLE;
}
