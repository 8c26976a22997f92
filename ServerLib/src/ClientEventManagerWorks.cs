using System;

/// <summary>
/// Events of the viewer's workshop.
/// </summary>
public static class ClientEventManagerWorks
{
    public static Action<int> onWorkAdded;
    public static Action<int> onWorkSpeedUp;
    public static Action<int> onWorkResultGot;
    public static Action onWorkshopSlotOpened;
}
