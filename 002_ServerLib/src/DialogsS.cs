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
    // Shop (issue 11)
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_BASIC;
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_BASIC_DISPOSABLE;
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_DISPOSABLE;
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_HOT;
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_LIMITED;
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_SUBSCRIPTION;
    [DORDAVIOXmlTranslatable] public static string BANK_PRODUCT_SUBSCRIPTION_HOT;
    [DORDAVIOXmlTranslatable] public static string DLG_BANK_GOODS;
    [DORDAVIOXmlTranslatable] public static string DLG_BANK_NOT_ON_SALE;
    [DORDAVIOXmlTranslatable] public static string DLG_BANK_TIME_IS_BOUGHT;
    [DORDAVIOXmlTranslatable] public static string DLG_BANK_TIME_LEFT;
    [DORDAVIOXmlTranslatable] public static string DLG_BANK_YOU_WILL_GET;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_CRYSTAL_CONFIRM_NEW_VIP;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_CRYSTAL_CONFIRM_VIP_POINTS;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_CRYSTAL_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_DISPOSABLE_OFFERS_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_HOT_OFFERS_CHEAP;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_HOT_OFFERS_EXPENSIVE;
    [DORDAVIOXmlTranslatable] public static string DLG_BUY_SUBSCRIPTION_CONFIRM_TIMELEFT;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_CRYSTAL_CHEST;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_FREE_CHANCE;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_GOLD_CHEST;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_GOLD_FREE_CHANCES;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_NEED_LEVEL;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_NEED_VIP;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_NEXT_FREE;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_OPEN;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_OPEN_FREE;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_PAID_CHANCES;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_PRICE_FREE;
    [DORDAVIOXmlTranslatable] public static string DLG_CHEST_PRIZE_STONES_CHEST;
    [DORDAVIOXmlTranslatable] public static string DLG_CONFIRM_LIMITED_OFFER_SUBTITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_PAYMENT_NOT_PAID;
    [DORDAVIOXmlTranslatable] public static string DLG_PAYMENT_NOT_PAID_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_PURCHASE_COMPLETE;
    [DORDAVIOXmlTranslatable] public static string DLG_SUBSCRIPTION_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_VIP_LEVEL_CHANGED;
}
