using System;
using System.Linq;

/// <summary>
/// Hands each command from a server to the reader that the client holds for it. Runs on the
/// socket's thread: readers fill GlobalCache and raise their events through ClientEventManagerBase.
/// </summary>
public static class CommandProcessor
{
    public static ushort maxCommand(ServerConst.ServerKind kind)
    {
        Type commands = kind == ServerConst.ServerKind.MAIN ? typeof(CommandFromServer)
            : kind == ServerConst.ServerKind.BATTLE ? typeof(BattleCommandFromServer) : typeof(ChatCommandsFromServer);
        return Enum.GetValues(commands).Cast<object>().Select(Convert.ToUInt16)
            .Concat(Enum.GetValues(typeof(CommandForAll)).Cast<object>().Select(Convert.ToUInt16)).Max();
    }

    public static void process(ServerConst.ServerKind kind, ushort command, MyBinaryReader bytes)
    {
        if (command == (ushort)CommandForAll.ENABLE_GUI || command == (ushort)CommandForAll.PING_COMMAND)
            return;
        if (kind == ServerConst.ServerKind.MAIN)
            processMain((CommandFromServer)command, bytes);
        else if (kind == ServerConst.ServerKind.CHAT)
            // The screens read the chat's lists every frame, so they are filled on the main thread.
            ClientEventManagerBase.invoke(() => processChat((ChatCommandsFromServer)command, bytes));
        else
            Dbg.logWarning("CommandProcessor.process()   {0} command {1} has no reader", kind, command);
    }

    static void processMain(CommandFromServer command, MyBinaryReader bytes)
    {
        Dbg.logFormat("CommandProcessor.processMain( {0} )   {1} bytes", command, bytes.BaseStream.Length);
        switch (command)
        {
            case CommandFromServer.ALL_MAIN_SERVER_INFO:
                ServerChooser.onAllMainServerInfoObtained(bytes);
                break;
            case CommandFromServer.PRIMARY_VIEWER_INFO:
                GlobalCache.viewer_id = bytes.ReadBigUid();
                GlobalCache.p_viewer.uid = GlobalCache.viewer_id;
                GlobalCache.p_viewer.name = bytes.ReadString();
                GlobalCache.p_viewer.level.level = (short)bytes.ReadInt32();
                ClientEventManagerBase.invoke(ClientEventManagerMain.onPrimaryViewerInfo, GlobalCache.viewer_id);
                break;
            case CommandFromServer.CHAT_SERVER_INFO:
                ChatModel.onChatServerInfo(bytes.ReadString(), bytes.ReadUInt16());
                break;
            case CommandFromServer.BAD_HANDSHAKE:
            case CommandFromServer.ERROR_MSG:
                NetworkErrorProcessor.onNetworkError(ServerConst.ServerKind.MAIN, bytes.ReadString());
                break;
            default:
                Dbg.logWarning("CommandProcessor.processMain()   command {0} has no reader", command);
                break;
        }
    }

    /// <summary>
    /// Runs on the main thread. A message is its person, send time, text and mentions (ChatMessage.fromBytes).
    /// </summary>
    static void processChat(ChatCommandsFromServer command, MyBinaryReader bytes)
    {
        Dbg.logFormat("CommandProcessor.processChat( {0} )   {1} bytes", command, bytes.BaseStream.Length);
        ChatPerson chat_person = GlobalCache.chat_person;
        switch (command)
        {
            case ChatCommandsFromServer.CHAT_SERVER_ALL_LAST_MESSAGES:
                // the messages of the handshake's channels, in its order, then the private ones
                chat_person.readAllChannelsAllMessages(bytes);
                chat_person.readAllPrivateMessages(bytes);
                ClientEventManagerChat.onAllLastMessages?.Invoke();
                break;
            case ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_CHANNEL:
            {
                uint channel_id = bytes.ReadUInt32();
                var chat_message = new ChatMessage(ChatMessage.MessageType.NORMAL);
                chat_message.fromBytes(bytes);
                chat_person.getChannel(channel_id).channel_messages.Add(chat_message);
                ClientEventManagerChat.onMessageFromChannel?.Invoke(channel_id, chat_message);
                break;
            }
            case ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_PERSON:
            {
                // the person is the sender
                var chat_message = new ChatMessage(ChatMessage.MessageType.PRIVATE_RECEIVED);
                chat_message.fromBytes(bytes);
                chat_person.received_private_messages.Add(chat_message);
                ClientEventManagerChat.onMessageFromPerson?.Invoke(chat_message);
                break;
            }
            case ChatCommandsFromServer.CHAT_SERVER_CHANNEL_JOINED:
            {
                // the channel id, then its last messages
                uint channel_id = bytes.ReadUInt32();
                chat_person.getChannel(channel_id).readAllMessages(bytes);
                ClientEventManagerChat.onChannelJoined?.Invoke(channel_id);
                break;
            }
            case ChatCommandsFromServer.CHAT_SERVER_CHANNEL_LEFT:
                chat_person.leaveChannel(bytes.ReadUInt32());
                break;
        }
    }
}
