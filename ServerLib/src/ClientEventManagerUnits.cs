using System;

/// <summary>
/// Events of the viewer's units from the main server; raised through ClientEventManagerBase.invoke.
/// </summary>
public static class ClientEventManagerUnits
{
    public static Action<int, byte> onRuneIsInserted = delegate { };
    public static Action<int> onUnitLevel = delegate { };
    public static Action<int> onUnitChanged = delegate { };
    public static Action onTutorialTask = delegate { };
}
