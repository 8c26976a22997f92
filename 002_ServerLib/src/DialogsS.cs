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
    // Battles (issue 10)
    [DORDAVIOXmlTranslatable] public static string ADVICE_DEFEAT_MAKE_HEROES_STRONG;
    [DORDAVIOXmlTranslatable] public static string ADVICE_DEFEAT_FULL_BRIGADE;
    [DORDAVIOXmlTranslatable] public static string ADVICE_DEFEAT_SPEND_MONEY;
    [DORDAVIOXmlTranslatable] public static string AVA_CRUSADE_HERO;
    [DORDAVIOXmlTranslatable] public static string AVA_CRUSADE_DEAD;
    [DORDAVIOXmlTranslatable] public static string AVA_PREPARE_HERO;
    [DORDAVIOXmlTranslatable] public static string AVA_PREPARE_ENERGY;
    [DORDAVIOXmlTranslatable] public static string AWARD_VALUE;
    [DORDAVIOXmlTranslatable] public static string BATTLE_UNIT_STATE;
    [DORDAVIOXmlTranslatable] public static string BOSS_AWARD;
    [DORDAVIOXmlTranslatable] public static string MISSION_NAME;
    [DORDAVIOXmlTranslatable] public static string MISSION_STARS;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_BATTLE_NO_ENERGY;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_BATTLE_BTN_BRIGADE;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_BATTLE_FREE_SLOTS;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_BATTLE_PASSING_LABEL;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_BATTLE_TEAM_POWER_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_BOSS_MESSAGE_TYPE1;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_CRUSADE_BATTLE;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_TICKETS;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_VIP;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_RAID_BATTLE_RAIDS_DESCRIPTION;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_RAID_BATTLE_RAIDS_SUBTITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_PREPARE_RAID_BATTLE_RAID_TICKETS;
    [DORDAVIOXmlTranslatable] public static string PANEL_BATTLE_AUTOBATTLE_ON;
    [DORDAVIOXmlTranslatable] public static string PANEL_BATTLE_AUTOBATTLE_OFF;
    [DORDAVIOXmlTranslatable] public static string PANEL_BATTLE_VIEWER_HIT;
    [DORDAVIOXmlTranslatable] public static string PANEL_BATTLE_ENEMY_HIT;
    [DORDAVIOXmlTranslatable] public static string PANEL_BATTLE_BATTLE_ROUND;
    [DORDAVIOXmlTranslatable] public static string PANEL_BOSS_CANT_FIGHT_BY_PRIZES;
    [DORDAVIOXmlTranslatable] public static string TOOLTIP_AUTOBATTLE;
    [DORDAVIOXmlTranslatable] public static string TOOLTIP_MENU_BATTLE;
    [DORDAVIOXmlTranslatable] public static string TOOLTIP_SPEED_BATTLE;
    [DORDAVIOXmlTranslatable] public static string DLG_AWARD_PASSED_MISSION;
    [DORDAVIOXmlTranslatable] public static string DLG_BATTLE_MENU_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_BATTLE_MENU_SURRENDER;
    [DORDAVIOXmlTranslatable] public static string DLG_BATTLE_MENU_ESCAPE;
    [DORDAVIOXmlTranslatable] public static string DLG_BATTLE_MENU_FAST;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_YOU_HAVE_NUM_WINS;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_TO_GET_PRIZE;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_YOU_HAVE_GOT_AWARD;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_COUNTER_WILL_BE_RESETED;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_GET_AWARD;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_NO_FIGHT_WITH_BOSS_AGAIN;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_FIGHT_WITH_BOSS_AGAIN;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_DESCR;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_DESCR1;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_PRIZE_DESCR2;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_RULES_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_BOSS_RULES_DELAY;
    [DORDAVIOXmlTranslatable] public static string DLG_CRUSADE_END_TITLE;
    [DORDAVIOXmlTranslatable] public static string DLG_CRUSADE_END_NEW;
    [DORDAVIOXmlTranslatable] public static string DLG_CRUSADE_END_TIME_TO_NEXT;
    [DORDAVIOXmlTranslatable] public static string DLG_CRUSADE_END_DEFE_DESCR;
    [DORDAVIOXmlTranslatable] public static string DLG_CRUSADE_END_СOMP_DESCR;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_TITLE_WIN;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_TITLE_DEFEAT;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_AWARDS;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_AWARDS_NONE;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_CRUSADE_MISSION_NUM;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_RAID_NUM;
    [DORDAVIOXmlTranslatable] public static string DLG_VICTORY_RAID_TITLE;
}
