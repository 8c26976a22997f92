/*
 * Each static field carries the translatable attribute from the XML serialization namespace
 * imported here. Until the strings are loaded every field is null, so a screen that reads one too
 * early gets null rather than text.
 */
using DORDAVIO.Serialization.XML;

/// <summary>
/// Hero screen strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class CharEditS
{
    [DORDAVIOXmlTranslatable] public static string COLLECT;
    [DORDAVIOXmlTranslatable] public static string INSERT_ALL_RUNES;
    [DORDAVIOXmlTranslatable] public static string PUT_ON;
    [DORDAVIOXmlTranslatable] public static string BUTTON_FIND_SOULS;
    [DORDAVIOXmlTranslatable] public static string SOUL_LABEL;
    [DORDAVIOXmlTranslatable] public static string RUNE_INSERTED;
    [DORDAVIOXmlTranslatable] public static string RUNE_NOT_INSERTED;
    [DORDAVIOXmlTranslatable] public static string SKILL_POINTS;
    [DORDAVIOXmlTranslatable] public static string SKILL_NAME;
    [DORDAVIOXmlTranslatable] public static string SKILL_DESCR;
    [DORDAVIOXmlTranslatable] public static string HERO_DESCR;
    [DORDAVIOXmlTranslatable] public static string HERO_LEVEL;
    [DORDAVIOXmlTranslatable] public static string COLOR_LEVEL;
}
