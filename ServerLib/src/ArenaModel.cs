/// <summary>
/// The arena 1x1: the ratings of the players searching for a battle (ARENA_1X1_COUNTS).
/// </summary>
public static class ArenaModel
{
    public static InSearchInfo in_search_info = new InSearchInfo();

    /// <summary>
    /// An enemy is shown while someone with another rating than the viewer's is searching.
    /// </summary>
    public static bool canShowEnemyInArena1x1()
    {
        int rate = GlobalCache.p_viewer.rate;
        return in_search_info.nearestBelow(rate) >= 0 || in_search_info.nearestAbove(rate) >= 0;
    }
}
