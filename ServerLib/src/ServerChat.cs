/// <summary>
/// The commands to the chat server (ServerConst.ServerKind.CHAT).
/// </summary>
public static class ServerChat
{
    /// <summary>
    /// Says who is there and which channels it keeps; the server answers with their last messages.
    /// </summary>
    public static bool sendHandshake()
    {
        Dbg.logFormat("ServerChat.sendHandshake()   person {0}", GlobalCache.chat_person.chat_person_info.personId);
        ByteArray bytes = new ByteArray();
        GlobalCache.chat_person.toBytes(bytes);
        return Send.call(ChatCommandsFromClient.CHAT_CLIENT_HANDSHAKE, bytes, 0, true);
    }

    public static bool sendJoinChannel(uint channel_id)
    {
        Dbg.logFormat("ServerChat.sendJoinChannel( {0:X} )", channel_id);
        ByteArray bytes = new ByteArray();
        bytes.writeUnsignedInt(channel_id);
        return Send.call(ChatCommandsFromClient.CHAT_CLIENT_JOIN_CHANNEL, bytes);
    }

    public static bool sendLeaveChannel(uint channel_id)
    {
        Dbg.logFormat("ServerChat.sendLeaveChannel( {0:X} )", channel_id);
        ByteArray bytes = new ByteArray();
        bytes.writeUnsignedInt(channel_id);
        return Send.call(ChatCommandsFromClient.CHAT_CLIENT_LEAVE_CHANNEL, bytes);
    }

    /// <summary>
    /// The channel id, then the message (its sender, text and mentions).
    /// </summary>
    public static bool sendMessageToChannel(uint channel_id, ChatMessage chat_message)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeUnsignedInt(channel_id);
        chat_message.toBytes(bytes);
        return Send.call(ChatCommandsFromClient.CHAT_CLIENT_MESSAGE_TO_CHANNEL, bytes);
    }

    /// <summary>
    /// The message, its target person in place of the sender.
    /// </summary>
    public static bool sendMessageToPerson(ChatMessage chat_message)
    {
        ByteArray bytes = new ByteArray();
        chat_message.toBytes(bytes);
        return Send.call(ChatCommandsFromClient.CHAT_CLIENT_MESSAGE_TO_PERSON, bytes);
    }
}
