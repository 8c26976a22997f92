/*
 * Holds the shared interface words as static string fields. Each field carries the translatable
 * attribute, and screens read the fields directly.
 */
using DORDAVIO.Serialization.XML;

/// <summary>
/// Common strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class BaseS
{
    /// <summary>
    /// Like every field here, this stays null until it is filled, because a static string field
    /// starts as null.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string OK;

    // Unit words after a count, see CommonUIFuncs.
    [DORDAVIOXmlTranslatable] public static string DAYS;
    [DORDAVIOXmlTranslatable] public static string HOURS;
    [DORDAVIOXmlTranslatable] public static string MINUTES;
    [DORDAVIOXmlTranslatable] public static string SECONDS;

    // The main menu's buildings and down menu.
    [DORDAVIOXmlTranslatable] public static string ARENA_PASS;
    [DORDAVIOXmlTranslatable] public static string BOSS_MISSION_PASS;
    [DORDAVIOXmlTranslatable] public static string BRIGADE_PASS;
    [DORDAVIOXmlTranslatable] public static string CRUSADE_MISSION_PASS;
    [DORDAVIOXmlTranslatable] public static string HALL_OF_GLORY_PASS;
    [DORDAVIOXmlTranslatable] public static string MISSION_PASS;
    [DORDAVIOXmlTranslatable] public static string WORKSHOP_PASS;
    [DORDAVIOXmlTranslatable] public static string AVAILABLE_FROM_LVL_SQUAD;
    [DORDAVIOXmlTranslatable] public static string POST;
    [DORDAVIOXmlTranslatable] public static string CHAT;
    [DORDAVIOXmlTranslatable] public static string CALENDAR;
    [DORDAVIOXmlTranslatable] public static string DAILY_QUEST;
    [DORDAVIOXmlTranslatable] public static string DAILY_QUEST_PRIZE;
    [DORDAVIOXmlTranslatable] public static string DEVELOP;
    [DORDAVIOXmlTranslatable] public static string NOT_ENOUGH_HERO_LEVEL;
    [DORDAVIOXmlTranslatable] public static string CLOSE;
    [DORDAVIOXmlTranslatable] public static string CRYSTALS;
    [DORDAVIOXmlTranslatable] public static string NOT_ENOUGH_HEROES_IN_SQUAD;
    [DORDAVIOXmlTranslatable] public static string NOT_ENOUGH_HEROES_IN_SQUAD_BTN;
    [DORDAVIOXmlTranslatable] public static string NO_HEROES_IN_RESERVE;
    [DORDAVIOXmlTranslatable] public static string OPPONENT;
    [DORDAVIOXmlTranslatable] public static string TO_BATTLE;
    [DORDAVIOXmlTranslatable] public static string YOURSQUAD;
    [DORDAVIOXmlTranslatable] public static string BUY;
    [DORDAVIOXmlTranslatable] public static string CONGRATULATION;
    [DORDAVIOXmlTranslatable] public static string BANK;
    [DORDAVIOXmlTranslatable] public static string LIMITED_OFFER;
    [DORDAVIOXmlTranslatable] public static string TAKE;
    [DORDAVIOXmlTranslatable] public static string TASKS;
    [DORDAVIOXmlTranslatable] public static string QUESTS;
    [DORDAVIOXmlTranslatable] public static string NEW_AWARDS;
}
