using System;

/// <summary>
/// Events of the viewer's arena data.
/// </summary>
public static class ClientEventManagerArena
{
    public static Action onArenaOfflineReflectedAttacks;
    public static Action onArenaOfflineWonYouCount;
    public static Action onArena1x1_Counts;
}
