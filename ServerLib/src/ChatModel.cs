/// <summary>
/// The chat's part of the client: connects to the chat server the main server names and sends the
/// messages of the channels.
/// </summary>
public static class ChatModel
{
    /// <summary>
    /// The viewer becomes the chat person; on a reconnect the same viewer keeps its channels, which the
    /// handshake names again.
    /// </summary>
    public static void onChatServerInfo(string host, int port)
    {
        Dbg.logFormat("ChatModel.onChatServerInfo( {0}:{1} )", host, port);
        if (GlobalCache.chat_person == null || GlobalCache.chat_person.chat_person_info.personId != GlobalCache.viewer_id.uid)
            GlobalCache.chat_person = new ChatPerson(GlobalCache.viewer_id.uid, GlobalCache.viewerName());
        QSockFactory.connect(ServerConst.ServerKind.CHAT, host, port);
    }

    public static void onChatConnected()
    {
        ServerChat.sendHandshake();
    }

    /// <summary>
    /// The message comes back from the server to everyone in the channel, the sender included.
    /// </summary>
    public static void sendMessageToChannel(uint channel_id, ChatMessage chat_message)
    {
        ServerChat.sendMessageToChannel(channel_id, chat_message);
    }

    /// <summary>
    /// The server passes the message on to its person only, so the sent copy is kept here.
    /// </summary>
    public static void sendMessageToPerson(ChatMessage chat_message)
    {
        ServerChat.sendMessageToPerson(chat_message);
        chat_message.sendTime = MyTime.curTime;
        GlobalCache.chat_person.privateMessageSent(chat_message);
        ClientEventManagerBase.invoke(ClientEventManagerChat.onPrivateMessageSent, chat_message);
    }
}
