/// <summary>
/// A hero's colour level: raised once all runes of the level are inserted.
/// </summary>
public class ColorLevel
{
    public byte the_level;
}
