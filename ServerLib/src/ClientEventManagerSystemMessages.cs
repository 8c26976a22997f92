using System;

/// <summary>
/// Events of the system messages the server sends.
/// </summary>
public static class ClientEventManagerSystemMessages
{
    public static Action onPresavedSystemMessage;
}
