using DORDAVIO.Serialization.XML;

/// <summary>
/// Texts of the loading screen.
/// </summary>
public static class LoadingTipS
{
    [DORDAVIOXmlTranslatable] public static string TITLE_BATTLE;
}
