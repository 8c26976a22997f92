/// <summary>
/// A rune's name and rank as the shop shows them.
/// </summary>
public class RuneInfoStrings
{
    public string name;
    public string rank;
}
