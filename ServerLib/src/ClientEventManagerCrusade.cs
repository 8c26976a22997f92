using System;

/// <summary>
/// Events of the crusade's data.
/// </summary>
public static class ClientEventManagerCrusade
{
    public static Action onCrusadePlayerBrigade;
    public static Action onCrusadeUnitsState;
    public static Action<byte> onCrusadeWonCount;
    public static Action<byte> onCrusadesStartedToday;
}
