using System;

/// <summary>
/// Events of the boss fights' data (BOSSES_INFO).
/// </summary>
public static class ClientEventManagerBosses
{
    public static Action onBossesInfo;
}
