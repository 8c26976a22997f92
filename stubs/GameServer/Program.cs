// Stand-in for the game's server: settings, listener, ping timer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class Program
{
    public static State state;
    public static string public_host;
    public static int port;

    static readonly List<ClientConnection> clients = new List<ClientConnection>();
    static Timer ping_timer;

    public static int Main(string[] args)
    {
        port = intSetting("GAME_SERVER_PORT", 7700);
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
        }
        public_host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
        if (string.IsNullOrEmpty(public_host)) public_host = "127.0.0.1";
        var state_path = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
        if (string.IsNullOrEmpty(state_path)) state_path = Path.Combine(AppContext.BaseDirectory, "state.json");
        var ping_seconds = intSetting("GAME_SERVER_PING_SECONDS", 20);

        state = State.load(state_path);
        Console.WriteLine("state {0}: {1} servers, viewer {2} '{3}'", state_path, state.servers.Count, state.viewer.id, state.viewer.name);

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:{0}, ping every {1} s", port, ping_seconds);

        ping_timer = new Timer(_ => pingAll(), null, ping_seconds * 1000, ping_seconds * 1000);

        // The chat server the client is sent to after the viewer's data (CHAT_SERVER_INFO).
        ChatServer.start(intSetting("CHAT_SERVER_PORT", port + 1), ping_seconds);
        // The battle server BATTLE_BASE_INFO names.
        ClientConnection.startBattleServer(intSetting("BATTLE_SERVER_PORT", port + 2));

        int next_id = 1;
        while (true)
        {
            var conn = new ClientConnection(next_id++, listener.AcceptSocket());
            lock (clients) clients.Add(conn);
            var thread = new Thread(() =>
            {
                conn.run();
                lock (clients) clients.Remove(conn);
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }

    static void pingAll()
    {
        ClientConnection[] all;
        lock (clients) all = clients.ToArray();
        foreach (var c in all) c.send((ushort)CommandForAll.PING_COMMAND, new byte[0]);
    }

    static int intSetting(string name, int def)
    {
        var v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? def : int.Parse(v);
    }
}
