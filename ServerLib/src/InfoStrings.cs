/// <summary>
/// A name and a description to show.
/// </summary>
public class InfoStrings
{
    public string name;
    public string descr;
}
