using System;

/// <summary>
/// Events of the chat server's data, raised on the main thread.
/// </summary>
public static class ClientEventManagerChat
{
    public static Action onAllLastMessages;
    public static Action<uint, ChatMessage> onMessageFromChannel;
    public static Action<ChatMessage> onMessageFromPerson;
    public static Action<uint> onChannelJoined;
    public static Action<ChatMessage> onPrivateMessageSent;
}
