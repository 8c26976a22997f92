using System;

/// <summary>
/// Opens and closes the connections as a whole and reports what broke them.
/// </summary>
public static class NetworkErrorProcessor
{
    public static void disconnectAll()
    {
        Dbg.logFormat("NetworkErrorProcessor.disconnectAll()");
        foreach (ServerConst.ServerKind kind in Enum.GetValues(typeof(ServerConst.ServerKind)))
            QSockFactory.disconnect(kind);
    }

    /// <summary>
    /// Starts over from the first address of UrlRouter.serverList, which answers the handshake with
    /// the list of servers.
    /// </summary>
    public static void doFullReconnect()
    {
        disconnectAll();
        ServerConnector.currentServerInfo = null;
        string[] address = UrlRouter.serverList[0].Split(':');
        QSockFactory.connect(ServerConst.ServerKind.MAIN, address[0], int.Parse(address[1]));
    }

    public static void onNetworkError(ServerConst.ServerKind kind, string reason)
    {
        if (ServerConnector.system_called_disconnect)
            return;
        Dbg.logWarning("NetworkErrorProcessor.onNetworkError( {0} )   {1}", kind, reason);
        ClientEventManagerBase.invoke(ClientEventManagerMain.onNetworkError, reason);
    }
}
