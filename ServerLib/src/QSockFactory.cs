using ServerLib;

/// <summary>
/// One socket per server kind; Send's commands go out through here.
/// </summary>
public static class QSockFactory
{
    static readonly SockBaseHandlers[] socks = {
        new SockBaseHandlers(ServerConst.ServerKind.MAIN),
        new SockBaseHandlers(ServerConst.ServerKind.BATTLE),
        new SockBaseHandlers(ServerConst.ServerKind.CHAT),
    };

    public static void connect(ServerConst.ServerKind kind, string host, int port)
    {
        socks[(byte)kind].connect(host, port);
    }

    public static void disconnect(ServerConst.ServerKind kind)
    {
        socks[(byte)kind].disconnect();
    }

    /// <summary>
    /// False when that kind's socket is not connected; bytes may be null for a command with no body.
    /// </summary>
    public static bool call(byte kind, ushort command, ByteArray bytes, bool force)
    {
        return socks[kind].send(command, bytes);
    }
}
