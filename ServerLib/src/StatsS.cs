/*
 * Holds the display names of the stats as static strings, one field per stat. Each field carries
 * the translatable attribute of the XML serialization library, which marks it to be filled with
 * localized text. None is given a value here, so until they are filled every field is null, and
 * code that reads them earlier gets null names.
 */
using DORDAVIO.Serialization.XML;

/// <summary>
/// Stat names, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class StatsS
{
    [DORDAVIOXmlTranslatable] public static string HEALTH;
    [DORDAVIOXmlTranslatable] public static string MANA;
    [DORDAVIOXmlTranslatable] public static string ATACK;
    [DORDAVIOXmlTranslatable] public static string DEFENSE;
    [DORDAVIOXmlTranslatable] public static string ACCURACY;
    [DORDAVIOXmlTranslatable] public static string INITIATIVE;
    [DORDAVIOXmlTranslatable] public static string DEF_FROM_MAGIC;
    [DORDAVIOXmlTranslatable] public static string CHANCE_OF_CRIT;
    [DORDAVIOXmlTranslatable] public static string SIZE_OF_CRIT;
    [DORDAVIOXmlTranslatable] public static string AGILITY;
    [DORDAVIOXmlTranslatable] public static string VAMPIRISM;
    [DORDAVIOXmlTranslatable] public static string BURNING_OF_MANA;
    [DORDAVIOXmlTranslatable] public static string BLADE_MAIL;
    [DORDAVIOXmlTranslatable] public static string REGEN_OF_HEALTH;
    [DORDAVIOXmlTranslatable] public static string REGEN_OF_MANA;
    /// <summary>
    /// The aura names are separate fields from the plain stats of the same kind, such as
    /// AURA_REGEN_OF_HEALTH beside REGEN_OF_HEALTH, so each gets its own text.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string AURA_REGEN_OF_HEALTH;
    [DORDAVIOXmlTranslatable] public static string AURA_REGEN_OF_MANA;
    [DORDAVIOXmlTranslatable] public static string AURA_OF_ATACK;
    [DORDAVIOXmlTranslatable] public static string AURA_OF_DEF;
    [DORDAVIOXmlTranslatable] public static string AURA_OF_VAMPIRISM;
    [DORDAVIOXmlTranslatable] public static string UNIT_POWER;
}
