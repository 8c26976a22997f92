using System;
using System.IO;
using DORDAVIO.Serialization.XML;

/// <summary>
/// Fills the string classes from strings.xml, embedded in this assembly, in one language.
/// LanguageCode.N (none chosen yet) reads as EN.
/// </summary>
public static class Localization
{
    const string STRINGS_RESOURCE = "strings.xml";
    const string LANGUAGE_NAME_NODE = "LANGUAGE_NAME";

    /// <summary>
    /// Each class is read from the node named after it.
    /// </summary>
    static readonly Type[] string_classes = { typeof(DialogsS), typeof(SettingsS), typeof(BaseS), typeof(HelpStrings), typeof(WorkshopS), typeof(CharEditS), typeof(StatsS), typeof(LoadingTipS) };

    public static void loadStrings(LanguageCode language)
    {
        string lang = langToRead(language);
        DORDAVIOXmlReader reader = new DORDAVIOXmlReader(readStringsBytes(), lang);
        foreach (Type type in string_classes)
        {
            reader.Read(type, type.Name);
        }
        Dbg.logFormat("Localization.loadStrings( language {0} ): read {1} strings classes in {2}", language, string_classes.Length, lang);
    }

    /// <summary>
    /// The language's name in that language, e.g. "Русский" for RU.
    /// </summary>
    public static string getLanguageName(LanguageCode language)
    {
        DORDAVIOXmlReader reader = new DORDAVIOXmlReader(readStringsBytes());
        return reader.ReadLangString(LANGUAGE_NAME_NODE, langToRead(language));
    }

    public static void changeLanguage(LanguageCode language)
    {
        Dbg.logFormat("Localization.changeLanguage( language {0} )", language);
        LocalSave.language = language;
        LocalSave.forceSave();
        loadStrings(language);
        SkyViewEventManager.onChangeLanguage();
    }

    static string langToRead(LanguageCode language)
    {
        return (language == LanguageCode.N ? LanguageCode.EN : language).ToString();
    }

    static byte[] readStringsBytes()
    {
        using (Stream stream = typeof(Localization).Assembly.GetManifestResourceStream(STRINGS_RESOURCE))
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
