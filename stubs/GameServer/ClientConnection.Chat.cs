// Stand-in for the game's server: the chat. The main connection names the chat server after the viewer's
// data; a chat connection keeps its person and channels, delivers a channel message to everyone in the
// channel (the sender too) and a private message to its person.
using System.Collections.Generic;

public partial class ClientConnection
{
    bool is_chat;
    ChatPersonInfo chat_person;
    readonly List<uint> chat_channels = new List<uint>();

    public ClientConnection(int id, System.Net.Sockets.Socket sock, bool is_chat) : this(id, sock)
    {
        this.is_chat = is_chat;
        handlers.Clear();
        handlers[(int)ChatCommandsFromClient.CHAT_CLIENT_HANDSHAKE] = onChatHandshake;
        handlers[(int)ChatCommandsFromClient.CHAT_CLIENT_JOIN_CHANNEL] = onJoinChannel;
        handlers[(int)ChatCommandsFromClient.CHAT_CLIENT_LEAVE_CHANNEL] = onLeaveChannel;
        handlers[(int)ChatCommandsFromClient.CHAT_CLIENT_MESSAGE_TO_CHANNEL] = onMessageToChannel;
        handlers[(int)ChatCommandsFromClient.CHAT_CLIENT_MESSAGE_TO_PERSON] = onMessageToPerson;
    }

    // Body: the chat server's host (string) and port (UInt16).
    partial void sendChatData()
    {
        var info = new ByteArray();
        info.writeString(Program.public_host);
        info.writeUnsignedShort((ushort)ChatServer.port);
        send((ushort)CommandFromServer.CHAT_SERVER_INFO, info);
    }

    static void writeMessages(ByteArray bytes, List<ChatServer.Entry> messages)
    {
        bytes.writeShort((short)messages.Count);
        foreach (var m in messages) m.toBytes(bytes);
    }

    // Body: the person (UInt64 uid, string name), a byte count of channels, their UInt32 ids.
    // Answer: each channel's messages in that order, then the private messages received and sent.
    void onChatHandshake(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        var person = new ChatPersonInfo();
        person.fromBytes(reader);
        var bytes = new ByteArray();
        lock (ChatServer.sync)
        {
            chat_person = person;
            chat_channels.Clear();
            for (int n = reader.ReadByte(); n > 0; n--) chat_channels.Add(reader.ReadUInt32());
            ChatServer.connections.Add(this);
            foreach (var id in chat_channels) writeMessages(bytes, ChatServer.channelMessages(id));
            writeMessages(bytes, ChatServer.private_messages.FindAll(m => m.to.personId == person.personId));
            writeMessages(bytes, ChatServer.private_messages.FindAll(m => m.person.personId == person.personId)
                .ConvertAll(m => new ChatServer.Entry { person = m.to, time = m.time, text = m.text, mentions = m.mentions }));
        }
        log("chat person {0} '{1}', {2} channels", person.personId, person.nickName, chat_channels.Count);
        send((ushort)ChatCommandsFromServer.CHAT_SERVER_ALL_LAST_MESSAGES, bytes);
    }

    // Body: UInt32 channel id. Answer: the id and the channel's messages.
    void onJoinChannel(byte[] body)
    {
        uint id = new MyBinaryReader(body).ReadUInt32();
        var bytes = new ByteArray();
        bytes.writeUnsignedInt(id);
        lock (ChatServer.sync)
        {
            if (!chat_channels.Contains(id)) chat_channels.Add(id);
            writeMessages(bytes, ChatServer.channelMessages(id));
        }
        send((ushort)ChatCommandsFromServer.CHAT_SERVER_CHANNEL_JOINED, bytes);
    }

    // Body: UInt32 channel id. Answer: the id.
    void onLeaveChannel(byte[] body)
    {
        uint id = new MyBinaryReader(body).ReadUInt32();
        lock (ChatServer.sync) chat_channels.Remove(id);
        var bytes = new ByteArray();
        bytes.writeUnsignedInt(id);
        send((ushort)ChatCommandsFromServer.CHAT_SERVER_CHANNEL_LEFT, bytes);
    }

    // The client's message (ChatMessage.toBytes): a person, the text, the mentions; the time is the server's.
    static ChatServer.Entry readMessage(MyBinaryReader reader)
    {
        var m = new ChatServer.Entry { person = new ChatPersonInfo(), time = MyTime.curTime };
        m.person.fromBytes(reader);
        m.text = reader.ReadString();
        m.mentions.fromBytes(reader);
        return m;
    }

    // Body: UInt32 channel id, then the message, its sender as person.
    void onMessageToChannel(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        uint id = reader.ReadUInt32();
        var m = readMessage(reader);
        var bytes = new ByteArray();
        bytes.writeUnsignedInt(id);
        m.toBytes(bytes);
        lock (ChatServer.sync)
        {
            ChatServer.channelMessages(id).Add(m);
            foreach (var c in ChatServer.connections.FindAll(c => c.chat_channels.Contains(id)))
                c.send((ushort)ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_CHANNEL, bytes);
        }
    }

    // Body: the message, its target as person. Passed on with the sender as person.
    void onMessageToPerson(byte[] body)
    {
        var m = readMessage(new MyBinaryReader(body));
        m.to = m.person;
        m.person = chat_person;
        var bytes = new ByteArray();
        m.toBytes(bytes);
        lock (ChatServer.sync)
        {
            ChatServer.private_messages.Add(m);
            foreach (var c in ChatServer.connections.FindAll(c => c.chat_person.personId == m.to.personId))
                c.send((ushort)ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_PERSON, bytes);
        }
    }
}
