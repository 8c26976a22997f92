using System;

/// <summary>
/// Events of the UI's own state, raised on the main thread.
/// </summary>
public static class UIEventManager
{
    public static Action<DlgBase> dlgClose = delegate { };
    public static Action<bool> muteAudio = delegate { };
    public static Action workshopSelectStone = delegate { };
}
