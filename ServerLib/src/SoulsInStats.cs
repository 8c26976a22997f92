/// <summary>
/// The stats a hero has gained from souls.
/// </summary>
public class SoulsInStats
{
    public MainStats souls_added_stats = new MainStats();
}
