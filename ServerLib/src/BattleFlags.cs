/// <summary>
/// Battle flag bits, each a separate power of two.
/// </summary>
public class BattleFlags
{
    public const byte BF_AUTO_BATTLE = 1;
    
    public const byte BF_FAST_BATTLE = 2;
    
    public const byte BF_FREE_ARENA_BATTLE = 4;
    
    public const byte BF_FAST_BATTLE_WITH_MAGIC = 128;

}
