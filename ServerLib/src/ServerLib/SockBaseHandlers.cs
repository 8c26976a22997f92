/*
 * Each server kind's connection runs through one instance. connect drops any old socket first, and
 * the new socket calls back OnConnected, processCommand and the error and close handlers, which
 * update is_connected and the timers before handing over to ServerConnector, ChatModel,
 * BattleModel, CommandProcessor or NetworkErrorProcessor. When the timers ask for a disconnect,
 * the connection is dropped and reported as not answering. send refuses while is_connected is
 * false, and only OnConnected sets it true.
 */
namespace ServerLib
{
    using System;
    using System.IO;

    /// <summary>
    /// Owns the SocketBase and the QSockTimers of one server kind: connects, sends, and turns the
    /// socket's reports into the client's (ServerConnector, NetworkErrorProcessor).
    /// </summary>
    internal class SockBaseHandlers
    {
        private readonly ServerConst.ServerKind kind;
        private readonly QSockTimers timers;
        private SocketBase socket;

        public bool is_connected { get; private set; }

        public SockBaseHandlers(ServerConst.ServerKind kind)
        {
            this.kind = kind;
            timers = new QSockTimers((byte)kind);
            timers.disconnect_request += () =>
            {
                // disconnect clears is_connected before the report, so a later OnCloseSocket finds
                // it false and does not report a second error.
                disconnect();
                NetworkErrorProcessor.onNetworkError(kind, "server does not answer");
            };
        }

        public void connect(string host, int port)
        {
            // Dropping the old socket first keeps one socket per kind and leaves is_connected
            // false until the new one calls OnConnected.
            disconnect();
            socket = new SocketBase(processCommand, this, CommandProcessor.maxCommand(kind), (byte)kind);
            socket.tryToConnect(host, port);
        }

        public void disconnect()
        {
            // socket is cleared before the old one is closed, so a repeated disconnect closes
            // nothing twice; with no socket open it only resets the flag and the timers.
            SocketBase old = socket;
            socket = null;
            is_connected = false;
            timers.stopAllTimers();
            if (old != null)
            {
                old.CloseSocket();
                old.makeDead();
            }
        }

        public bool send(ushort command, ByteArray bytes)
        {
            if (!is_connected)
                return false;
            // Recorded before the command goes out, so the timers count from its sending.
            timers.commandSent(command);
            // A null body is sent as an empty stream.
            socket.sendCommand(command, bytes == null ? new MemoryStream() : bytes.memoryStream());
            return true;
        }

        /// <summary>
        /// Any command shows the connection is alive; ENABLE_GUI says the oldest sent one is processed.
        /// </summary>
        private void processCommand(ushort command, MyBinaryReader bytes)
        {
            timers.onAnyCommand();
            if (command == (ushort)CommandForAll.ENABLE_GUI)
                timers.commandProcessedOnServer();
            // Every command still goes on to CommandProcessor, ENABLE_GUI included.
            CommandProcessor.process(kind, command, bytes);
        }

        public void OnConnected()
        {
            Dbg.logFormat("SockBaseHandlers.OnConnected()   {0}", kind);
            is_connected = true;
            // The timers start afresh for the new connection; each kind then starts its own
            // handshake.
            timers.resetAll();
            if (kind == ServerConst.ServerKind.MAIN)
                ServerConnector.onMainConnected();
            else if (kind == ServerConst.ServerKind.CHAT)
                ChatModel.onChatConnected();
            else if (kind == ServerConst.ServerKind.BATTLE)
                BattleModel.onBattleConnected();
        }

        public void OnConnectionError(string error)
        {
            is_connected = false;
            NetworkErrorProcessor.onNetworkError(kind, error);
        }

        public void OnSocketError(string error)
        {
            // is_connected is left as it is, so if the socket then closes, OnCloseSocket reports
            // that as well.
            NetworkErrorProcessor.onNetworkError(kind, error);
        }

        public void OnTokenError()
        {
            Dbg.logWarning("SockBaseHandlers.OnTokenError()   {0}", kind);
        }

        public void OnCloseSocket()
        {
            Dbg.logFormat("SockBaseHandlers.OnCloseSocket()   {0}", kind);
            // Only an open connection is reported; after disconnect or a failed connect the flag
            // is already false, so the close passes silently.
            if (is_connected)
            {
                is_connected = false;
                timers.stopAllTimers();
                NetworkErrorProcessor.onNetworkError(kind, "connection closed");
            }
        }
    }
}
