/*
 * Each field is a static string with no initializer, so it is null until the strings file is
 * loaded. The DORDAVIOXmlTranslatable attribute marks which fields take a translation.
 */
using DORDAVIO.Serialization.XML;

/// <summary>
/// The workshop's strings, filled from the strings file by Localization.loadStrings.
/// </summary>
public static class WorkshopS
{
    [DORDAVIOXmlTranslatable] public static string WORKSHOP_PASS;
    [DORDAVIOXmlTranslatable] public static string STONE_COUNT;
    [DORDAVIOXmlTranslatable] public static string NO_STONES;
    [DORDAVIOXmlTranslatable] public static string NO_FREE_SLOTS;
    [DORDAVIOXmlTranslatable] public static string FREE_SLOT;
    [DORDAVIOXmlTranslatable] public static string CLOSED_SLOT;
    [DORDAVIOXmlTranslatable] public static string OPEN_SLOT;
    [DORDAVIOXmlTranslatable] public static string WORK_IN_PROGRESS;
    [DORDAVIOXmlTranslatable] public static string SPEED_UP;
    [DORDAVIOXmlTranslatable] public static string WORK_DONE;
    [DORDAVIOXmlTranslatable] public static string GET_RESULT;
}
