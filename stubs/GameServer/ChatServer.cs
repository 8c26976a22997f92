// Stand-in for the game's chat server: its listener, pings, channels and private messages, from the state file's "chat".
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class ChatServer
{
    // A message as the client reads it (ChatMessage.fromBytes): its person, send time, text and mentions;
    // a private one also keeps its target.
    public class Entry
    {
        public ChatPersonInfo person;
        public ChatPersonInfo to;
        public ulong time;
        public string text;
        public MentionedPersons mentions = new MentionedPersons();

        public void toBytes(ByteArray bytes)
        {
            person.toBytes(bytes);
            bytes.writeUnsignedLong(time);
            bytes.writeString(text);
            mentions.toBytes(bytes);
        }
    }

    public static readonly object sync = new object();
    public static readonly Dictionary<uint, List<Entry>> channels = new Dictionary<uint, List<Entry>>();
    public static readonly List<Entry> private_messages = new List<Entry>();
    public static readonly List<ClientConnection> connections = new List<ClientConnection>();
    public static int port;
    static Timer ping_timer;

    public static void start(int chat_port, int ping_seconds)
    {
        port = chat_port;
        // The first messages are a minute apart, the last one a minute ago.
        foreach (var c in Program.state.chat.channels)
        {
            var list = channelMessages(ChatChannel.langCodeToChannelId((LanguageCode)Enum.Parse(typeof(LanguageCode), c.language)));
            for (int i = 0; i < c.messages.Count; i++) list.Add(entry(c.messages[i], c.messages.Count - i));
        }
        var pm = Program.state.chat.private_messages;
        for (int i = 0; i < pm.Count; i++) private_messages.Add(entry(pm[i], pm.Count - i));

        TcpListener listener;
        try
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }
        catch (SocketException e)
        {
            Console.WriteLine("chat: cannot listen on 127.0.0.1:{0}: {1}", port, e.Message);
            return;
        }
        Console.WriteLine("chat listening on 127.0.0.1:{0}", port);
        ping_timer = new Timer(_ =>
        {
            lock (sync) foreach (var c in connections) c.send((ushort)CommandForAll.PING_COMMAND, new byte[0]);
        }, null, ping_seconds * 1000, ping_seconds * 1000);
        new Thread(() =>
        {
            for (int next_id = 1; ; next_id++)
            {
                var conn = new ClientConnection(next_id, listener.AcceptSocket(), true);
                new Thread(() =>
                {
                    conn.run();
                    lock (sync) connections.Remove(conn);
                }) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    static Entry entry(ChatMessageState m, int minutes_ago)
    {
        var e = new Entry
        {
            person = new ChatPersonInfo(m.uid, m.name),
            to = new ChatPersonInfo(m.to_uid, m.to_name ?? ""),
            time = MyTime.curTime - (ulong)minutes_ago * 600,
            text = m.text,
        };
        // The mentions are read as the client's bytes (an Int16 length, then each person): addMentionedPerson
        // would leave out the person that is the viewer of this process.
        var mentions = new ByteArray();
        mentions.writeShort(0);
        foreach (var p in m.mentions) new ChatPersonInfo(p.uid, p.name).toBytes(mentions);
        byte[] raw = mentions.memoryStream().ToArray();
        BitConverter.GetBytes((short)(raw.Length - 2)).CopyTo(raw, 0);
        e.mentions.fromBytes(new MyBinaryReader(raw));
        return e;
    }

    public static List<Entry> channelMessages(uint channel_id)
    {
        List<Entry> list;
        if (!channels.TryGetValue(channel_id, out list)) channels[channel_id] = list = new List<Entry>();
        return list;
    }
}
