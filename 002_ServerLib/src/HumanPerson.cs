/// <summary>
/// A player as the server describes it; GlobalCache.p_viewer is the one playing.
/// </summary>
public class HumanPerson
{
    public BigUid uid;
    public string name;
    public LevelBase level = new LevelBase();

    public bool hasNeededLevel(short need_level)
    {
        return level.level >= need_level;
    }
}
