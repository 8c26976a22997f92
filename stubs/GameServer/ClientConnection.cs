// Stand-in for the game's server: one client connection (framing, logging, command handlers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

public partial class ClientConnection
{
    const ushort LONG_COMMAND = 0x8000;
    const ushort NO_DEBUG_IDX = 0x4000;
    const ushort NUMBER_MASK = 0xFFF;
    const ushort TOKEN_ERROR = 1500;

    readonly int id;
    readonly Socket sock;
    readonly object send_lock = new object();
    readonly Dictionary<int, Action<byte[]>> handlers;
    uint debug_idx = 0;

    byte[] buf = new byte[4096];
    int have = 0;

    public ClientConnection(int id, Socket sock)
    {
        this.id = id;
        this.sock = sock;
        handlers = new Dictionary<int, Action<byte[]>>
        {
            { (int)CommandFromClient.HANDSHAKE, onHandshake },
            { TOKEN_ERROR, onTokenError },
        };
        addMainMenuHandlers();
        addHeroHandlers();
        addBattleHandlers();
        addShopHandlers();
        addTasksHandlers();
        addChatHandlers();
    }

    // Each part of the game adds its request handlers and the viewer's data it sends after the handshake
    // in its own file, ClientConnection.<Part>.cs.
    partial void addMainMenuHandlers();
    partial void addHeroHandlers();
    partial void addBattleHandlers();
    partial void addShopHandlers();
    partial void addTasksHandlers();
    partial void addChatHandlers();
    partial void sendMainMenuData();
    partial void sendHeroData();
    partial void sendBattleData();
    partial void sendShopData();
    partial void sendTasksData();
    partial void sendChatData();

    void log(string format, params object[] args)
    {
        Console.WriteLine("[#" + id + "] " + string.Format(format, args));
    }

    public void run()
    {
        log("connect from {0}", sock.RemoteEndPoint);
        try
        {
            var chunk = new byte[8192];
            while (true)
            {
                int n = sock.Receive(chunk);
                if (n <= 0) break;
                append(chunk, n);
                parseFrames();
            }
        }
        catch (Exception e)
        {
            log("error: {0}", e.Message);
        }
        log("disconnect");
        try { sock.Close(); } catch (Exception) { }
    }

    void append(byte[] data, int n)
    {
        if (have + n > buf.Length)
        {
            Array.Resize(ref buf, Math.Max(buf.Length * 2, have + n));
        }
        Buffer.BlockCopy(data, 0, buf, have, n);
        have += n;
    }

    void parseFrames()
    {
        int pos = 0;
        while (have - pos >= 2)
        {
            ushort word = BitConverter.ToUInt16(buf, pos);
            bool is_long = (word & LONG_COMMAND) != 0;
            bool has_debug = (word & NO_DEBUG_IDX) == 0;
            int header = 2 + (is_long ? 4 : 2) + (has_debug ? 4 : 0);
            if (have - pos < header) break;
            long length = is_long ? BitConverter.ToUInt32(buf, pos + 2) : BitConverter.ToUInt16(buf, pos + 2);
            if (have - pos < header + length) break;
            var body = new byte[length];
            Buffer.BlockCopy(buf, pos + header, body, 0, (int)length);
            pos += header + (int)length;
            onCommand((ushort)(word & NUMBER_MASK), body);
        }
        Buffer.BlockCopy(buf, pos, buf, 0, have - pos);
        have -= pos;
    }

    void onCommand(ushort command, byte[] body)
    {
        log("recv {0} ({1}) {2} bytes: {3}", commandName(command), command, body.Length, BitConverter.ToString(body).Replace('-', ' '));
        if (command == (ushort)CommandForAll.PING_COMMAND)
        {
            return;
        }
        Action<byte[]> handler;
        if (handlers.TryGetValue(command, out handler))
        {
            try
            {
                handler(body);
            }
            catch (Exception e)
            {
                log("handler error: {0}", e.Message);
            }
        }
        send((ushort)CommandForAll.ENABLE_GUI, new byte[0]);
    }

    string commandName(ushort command)
    {
        if (is_chat && Enum.IsDefined(typeof(ChatCommandsFromClient), command)) return ((ChatCommandsFromClient)command).ToString();
        if (Enum.IsDefined(typeof(CommandFromClient), command)) return ((CommandFromClient)command).ToString();
        if (Enum.IsDefined(typeof(BattleCommandFromClient), command)) return ((BattleCommandFromClient)command).ToString();
        if (Enum.IsDefined(typeof(ChatCommandsFromClient), command)) return ((ChatCommandsFromClient)command).ToString();
        if (Enum.IsDefined(typeof(CommandForAll), command)) return ((CommandForAll)command).ToString();
        return command.ToString();
    }

    string serverCommandName(ushort command)
    {
        if (is_chat && Enum.IsDefined(typeof(ChatCommandsFromServer), command)) return ((ChatCommandsFromServer)command).ToString();
        if (Enum.IsDefined(typeof(CommandFromServer), command)) return ((CommandFromServer)command).ToString();
        if (Enum.IsDefined(typeof(CommandForAll), command)) return ((CommandForAll)command).ToString();
        return command.ToString();
    }

    public void send(ushort command, ByteArray bytes)
    {
        send(command, bytes.memoryStream().ToArray());
    }

    // Header: command word, length (ushort, or uint32 with 0x8000 when the body is over 0xFFFF), debug index.
    public void send(ushort command, byte[] body)
    {
        bool is_long = body.Length > 0xFFFF;
        var frame = new MemoryStream();
        var w = new BinaryWriter(frame);
        w.Write((ushort)(command | (is_long ? LONG_COMMAND : 0)));
        if (is_long) w.Write((uint)body.Length); else w.Write((ushort)body.Length);
        lock (send_lock)
        {
            w.Write(debug_idx++);
            w.Write(body);
            try
            {
                sock.Send(frame.ToArray());
            }
            catch (Exception e)
            {
                log("send {0} ({1}) failed: {2}", serverCommandName(command), command, e.Message);
                return;
            }
        }
        log("send {0} ({1}) {2} bytes", serverCommandName(command), command, body.Length);
    }

    // Body: Int32 server_id (0 = only asking for the list).
    void onHandshake(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        int server_id = reader.ReadInt32();
        var state = Program.state;

        var list = new ByteArray();
        list.writeByte((byte)state.servers.Count);
        foreach (var s in state.servers)
        {
            list.writeUnsignedShort((ushort)s.id);
            list.writeString(s.name);
            list.writeString(Program.public_host);
            list.writeUnsignedShort((ushort)Program.port);
            list.writeInt(s.level);
            list.writeByte(s.statusByte());
            list.writeByte((byte)(s.online ? 1 : 0));
            list.writeByte((byte)s.regions.Count);
            foreach (var r in s.regions) list.writeString(r);
        }
        send((ushort)CommandFromServer.ALL_MAIN_SERVER_INFO, list);

        if (server_id == 0)
        {
            return;
        }
        var server = state.findServer(server_id);
        if (server == null)
        {
            var reason = new ByteArray();
            reason.writeString("unknown server " + server_id);
            send((ushort)CommandFromServer.BAD_HANDSHAKE, reason);
            return;
        }
        if (!server.online || (server.statusByte() == 2 && server.level == 0))
        {
            log("server {0} is offline or closed to new players: no viewer info", server_id);
            return;
        }
        // The viewer's data goes first, so the client holds it when PRIMARY_VIEWER_INFO makes the main menu.
        sendMainMenuData();
        sendHeroData();
        sendBattleData();
        sendShopData();
        sendTasksData();
        var viewer = new ByteArray();
        viewer.writeUnsignedLong(state.viewer.id);
        viewer.writeString(state.viewer.name);
        viewer.writeInt(state.viewer.level);
        send((ushort)CommandFromServer.PRIMARY_VIEWER_INFO, viewer);
        sendChatData();
    }

    // Body: the client's token error text.
    void onTokenError(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        log("client error: {0}", reader.ReadString());
    }
}
