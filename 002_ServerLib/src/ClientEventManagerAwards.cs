using System;

/// <summary>
/// Events of the viewer's awards.
/// </summary>
public static class ClientEventManagerAwards
{
    public static Action<byte, int, bool> onPrizeCalendarAwardGot;
}
