/// <summary>
/// The languages of the strings file; N is none chosen yet.
/// </summary>
public enum LanguageCode : byte
{
    N = 0,
    EN,
    RU,
}
