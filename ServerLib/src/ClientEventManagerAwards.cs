using System;

/// <summary>
/// Events of the viewer's awards.
/// </summary>
public static class ClientEventManagerAwards
{
    public static Action<byte, int, bool> onPrizeCalendarAwardGot;

    public static Action<AwardId, byte> onTaskDone;
    public static Action<AwardId, byte, int> onAwardsGot;
    public static Action onUserAwards;
}
