/*
 * Holds the help texts as static strings that Localization.loadStrings fills from the node named
 * HelpStrings, so they stay null until that call has run. getChapterTitleById maps each
 * HelpChapterId to its chapter field. Adding a chapter therefore needs both a new translatable
 * field here and a new case in the switch.
 */
using DORDAVIO.Serialization.XML;

/// <summary>
/// Help strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class HelpStrings
{
    [DORDAVIOXmlTranslatable] public static string HELP_CHAPTER_BATTLE;
    [DORDAVIOXmlTranslatable] public static string HELP_CHAPTER_HEROES;
    [DORDAVIOXmlTranslatable] public static string HELP_CHAPTER_RESOURCES;
    [DORDAVIOXmlTranslatable] public static string HELP_CHAPTER_RUNES;
    [DORDAVIOXmlTranslatable] public static string HELP_CHAPTER_LOCATION;
    [DORDAVIOXmlTranslatable] public static string HELP_CHAPTER_SHOPITEMS;

    /// <summary>
    /// Format: {0} is the chapter title, {1} the item number.
    /// </summary>
    [DORDAVIOXmlTranslatable] public static string HELP_ITEM_NAME;
    [DORDAVIOXmlTranslatable] public static string HELP_ITEM_DESCR;

    public static string getChapterTitleById(HelpChapterId chapter_id)
    {
        switch (chapter_id)
        {
            case HelpChapterId.BATTLE: return HELP_CHAPTER_BATTLE;
            case HelpChapterId.HEROES: return HELP_CHAPTER_HEROES;
            case HelpChapterId.RESOURCES: return HELP_CHAPTER_RESOURCES;
            case HelpChapterId.RUNES: return HELP_CHAPTER_RUNES;
            case HelpChapterId.LOCATION: return HELP_CHAPTER_LOCATION;
            case HelpChapterId.SHOPITEMS: return HELP_CHAPTER_SHOPITEMS;
            // Any id without a case gives an empty string rather than null.
            default: return "";
        }
    }
}
