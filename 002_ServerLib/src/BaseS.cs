using DORDAVIO.Serialization.XML;

/// <summary>
/// Common strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class BaseS
{
    [DORDAVIOXmlTranslatable] public static string OK;

    // Unit words after a count, see CommonUIFuncs.
    [DORDAVIOXmlTranslatable] public static string DAYS;
    [DORDAVIOXmlTranslatable] public static string HOURS;
    [DORDAVIOXmlTranslatable] public static string MINUTES;
    [DORDAVIOXmlTranslatable] public static string SECONDS;

    // Hero screen (issue 9)
    [DORDAVIOXmlTranslatable] public static string NOT_ENOUGH_HERO_LEVEL;
}
