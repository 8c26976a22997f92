/// <summary>
/// Connects the main socket to the chosen server and says who is there (CommandFromClient.HANDSHAKE).
/// </summary>
public static class ServerConnector
{
    public static ServerInfo currentServerInfo;
    /// <summary>
    /// While set, a disconnect is the client's own doing and is not reported as a network error.
    /// </summary>
    public static bool system_called_disconnect;

    public static void saveSelectedServerId_And_Connect(ServerInfo server_info)
    {
        if (server_info == null)
        {
            Dbg.logErr("ServerConnector.saveSelectedServerId_And_Connect()   server_info == null");
            return;
        }
        Dbg.logFormat("ServerConnector.saveSelectedServerId_And_Connect( server_id {0} )", server_info.server_id);
        LocalSave.server_id = server_info.server_id;
        LocalSave.forceSave();
        currentServerInfo = server_info;

        bool was_system_called = system_called_disconnect;
        system_called_disconnect = true;
        NetworkErrorProcessor.disconnectAll();
        system_called_disconnect = was_system_called;

        QSockFactory.connect(ServerConst.ServerKind.MAIN, server_info.host, server_info.port);
    }

    /// <summary>
    /// The handshake names the chosen server; without one (server_id 0) the server sends only its list.
    /// </summary>
    public static void onMainConnected()
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(currentServerInfo == null ? 0 : currentServerInfo.server_id);
        Send.call(CommandFromClient.HANDSHAKE, bytes);
    }
}
