/// <summary>
/// A player's level.
/// </summary>
public class LevelBase
{
    public short level;
}
