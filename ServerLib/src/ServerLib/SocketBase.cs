/*
 * Owns one TCP socket: it connects asynchronously, runs a receive loop that feeds bytes to a Token
 * for parsing, sends framed commands synchronously and reports each outcome through
 * SockBaseHandlers. tryToConnect resolves the host and starts ConnectAsync, and on success
 * onConnect starts the receive loop and calls OnConnected. Each receive appends its bytes to the
 * Token, has it parse once the socket has no more bytes waiting, and then re-arms the same
 * SocketAsyncEventArgs. The is_dead flag, set by makeDead or CloseSocket, makes later callbacks
 * and sends return without effect, and CloseSocket raises OnCloseSocket at most once.
 */
namespace ServerLib
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;

    internal class SocketBase
    {
        private Socket sock;
        private bool is_dead;
        private readonly Token token;
        private readonly SockBaseHandlers handlers;

        public SocketBase(Token.CommandProcessorDelegate command_processor, SockBaseHandlers handlers, ushort max_command, byte qsock_id)
        {
            // The Token reports parse errors back through onErrorFromToken, which sends them to
            // the peer over this same socket.
            this.token = new Token(command_processor, onErrorFromToken, max_command, qsock_id);
            this.handlers = handlers;
        }

        public void makeDead()
        {
            this.is_dead = true;
            this.token.makeDead();
        }

        public void tryToConnect(string host_ip, int host_port)
        {
            Dbg.logFormat("SocketBase.tryToConnect()   qsock_id {2}  connecting to {0}:{1}", host_ip, host_port, token.qsock_id);

            try
            {
                IPHostEntry ipHostInfo = Dns.GetHostEntry(host_ip);
                // Only the first resolved address is tried, and the socket is created for that
                // address's family. A DNS failure or an empty address list ends in the catch
                // below.
                IPAddress ipAddress = ipHostInfo.AddressList[0];

                IPEndPoint remoteEP = new IPEndPoint(ipAddress, host_port);

                // Create a TCP/IP socket.
                sock = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                sock.Blocking = true;
                sock.ExclusiveAddressUse = true;
                // NoDelay turns off Nagle's algorithm, so small commands go out at once instead of
                // waiting to be batched with later ones.
                sock.NoDelay = true;

                SocketAsyncEventArgs args = new SocketAsyncEventArgs();
                args.RemoteEndPoint = remoteEP;
                args.Completed += onConnect;

                // Connect to the remote endpoint.
                bool pending_status = sock.ConnectAsync(args);
                Dbg.logFormat("ConnectAsync returned {0}", pending_status);
                // Completed is not raised when the connect finished at once.
                if (!pending_status)
                    onConnect(sock, args);
            }
            catch (Exception e)
            {
                Dbg.log(e.Message, true);
                handlers.OnConnectionError(e.Message);
            }
        }

        private void onConnect(object sender, SocketAsyncEventArgs e)
        {
            Dbg.logFormat("SocketBase.onConnect()   qsock_id {2}  sock.connected {0}  is_dead {1}", sock.Connected, is_dead, token.qsock_id);
            // A connect that completes after makeDead is dropped without calling any handler.
            if (is_dead)
            {
                return;
            }

            if (e.SocketError == SocketError.Success)
            {
                startReceiving();
                handlers.OnConnected();
            }
            else
            {
                Dbg.logWarning("SocketBase.onConnect()   qsock_id {1}  Connection failed {0}", e.SocketError, token.qsock_id);
                handlers.OnConnectionError(e.SocketError.ToString());
            }
        }

        private void startReceiving()
        {
            if (is_dead)
            {
                return;
            }
            Dbg.logFormat("SocketBase.startReceiving()   qsock_id {1}  sock.connected {0}", sock.Connected, token.qsock_id);

            try
            {
                var rec_e = new SocketAsyncEventArgs();
                rec_e.Completed += onIOCompleted;
                // One 256 KiB buffer is allocated here and reused for every later receive, since
                // processReceive re-arms the same args object.
                rec_e.SetBuffer(new byte[262144], 0, 262144);

                // A false return means the receive finished synchronously and Completed will not
                // fire, so that data is processed here.
                if (!sock.ReceiveAsync(rec_e))
                {
                    Dbg.logFormat("SocketBase.startReceiving()   qsock_id {0}  ReceiveAsync returned false", token.qsock_id);
                    processReceive(rec_e);
                }
            }
            catch (SocketException e)
            {
                Dbg.logErr("SocketBase.startReceiving()   qsock_id {1}  Error when processing data received\n{0}",
                                     e.ToString(), token.qsock_id);
                handlers.OnSocketError(e.Message);
            }
            catch (Exception e)
            {
                Dbg.logErr(e.ToString());
                handlers.OnSocketError(e.Message);
            }
        }

        private void onIOCompleted(object sender, SocketAsyncEventArgs e)
        {
            // Determine which type of operation just completed and call the associated handler
            if (e.LastOperation == SocketAsyncOperation.Receive)
            {
                this.processReceive(e);
            }
            else
            {
                Dbg.logErr("SocketBase.onIOCompleted()   qsock_id {0}  The last operation completed on the socket was not a Receive", token.qsock_id);
            }
        }

        private void processReceive(SocketAsyncEventArgs e)
        {
            Dbg.logFormat("SocketBase.processReceive()   qsock_id {3}  e.BytesTransferred {0}   res {1}   is_dead {2}", e.BytesTransferred, e.SocketError, is_dead, token.qsock_id);
            // check if the remote host closed the connection
            if (is_dead)
            {
                return;
            }
            // Zero bytes means the peer closed the connection. This is checked before SocketError,
            // so such a completion closes the socket without calling OnSocketError.
            if (e.BytesTransferred <= 0)
            {
                CloseSocket();
                return;
            }

            if (e.SocketError != SocketError.Success)
            {
                processError(e);
                return;
            }

            if (e.BytesTransferred > 0)
            {
                token.addData(e.Buffer, e.Offset, e.BytesTransferred);
            }

            // Parsing waits until the OS has no more bytes queued, so a burst spread over several
            // receives reaches processData together, and bytes still pending stay in the Token.
            if (sock.Available == 0)
            {
                var is_token_error = false;
                token.processData(out is_token_error);
                if (is_token_error)
                {
                    handlers.OnTokenError();
                }
            }

            try
            {
                if( is_dead)
                {
                    return;
                }

                // The same args object is re-armed for the next receive. A synchronous completion
                // does not raise Completed, so it is processed here.
                if (!sock.ReceiveAsync(e))
                {
                    processReceive(e);
                }
            }
            catch (Exception ex)
            {
                Dbg.logFormat("SocketBase.processReceive()   qsock_id {0}  Error: {1}", token.qsock_id, ex.Message);
            }
        }

        /// <summary>
        /// OnSocketError is skipped once the socket is dead, and in that case CloseSocket also
        /// returns early.
        /// </summary>
        private void processError(SocketAsyncEventArgs e)
        {
            Dbg.logFormat("SocketBase.processError()   qsock_id {1}  {0}", e.SocketError, token.qsock_id);

            if (!is_dead)
            {
                handlers.OnSocketError(e.SocketError.ToString());
            }
            CloseSocket();
        }

        private bool connectionReady()
        {
            return sock != null && sock.Connected;
        }

        public void sendCommand(ushort command, MemoryStream stream)
        {
            // Sends are silently dropped before connecting, after a disconnect and after makeDead,
            // and the caller gets no error.
            if (!connectionReady())
            {
                return;
            }
            if (is_dead)
            {
                return;
            }
            Dbg.logFormat("********************** SocketBase.sendCommand()   qsock_id {0}  command {1}", token.qsock_id, command);

            stream.Position = 0;
            byte[] data_to_send = stream.ToArray();

            try
            {
                byte[] tosend = null;
                // The header is written at the front of tosend and the body is copied right after
                // it, so the whole frame goes out in one Send call.
                int header_len = HeaderProcessor.generateHeader(out tosend, command, (uint)data_to_send.Length);
                data_to_send.CopyTo(tosend, header_len);

                int bytes_sent = sock.Send(tosend);
                // A short send is only logged, not resent.
                if (bytes_sent != tosend.Length)
                {
                    Dbg.logErr("SocketBase.sendCommand()   qsock_id {2}  ERROR: bytes_sent {0}  !=  tosend.Length {1}", bytes_sent, tosend.Length, token.qsock_id);
                }
            }
            catch (Exception e)
            {
                Dbg.logWarning("SocketBase.sendCommand()   qsock_id {1}  error: {0}", e.Message, token.qsock_id);
                handlers.OnSocketError(e.Message);
            }

            Dbg.logFormat("---- msg sent: {0},  len {1}\n", command, data_to_send.Length);
        }

        public void sendCommandNoData(ushort command)
        {
            sendCommand(command, new MemoryStream());
        }

        public void CloseSocket()
        {
            if (sock == null || is_dead)
            {
                return;
            }
            Dbg.logFormat("SocketBase.CloseSocket()   qsock_id {0}  sock {1}", token.qsock_id, sock.ToString());
            // Marking the socket dead first makes any callbacks triggered by Shutdown and Close
            // return at once, and keeps a second CloseSocket from running.
            makeDead();
            // Each call is wrapped separately, so an exception from Shutdown still lets Close and
            // OnCloseSocket run.
            doThisAnyway(() => sock.Shutdown(SocketShutdown.Both));
            doThisAnyway(() => sock.Close());
            handlers.OnCloseSocket();
        }

        static void doThisAnyway(Action act)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                Dbg.logFormat("SocketBase.doThisAnyway()   Exception: {0}\nStack:\n {1}", e.Message, e.StackTrace);
            }
        }

        private void onErrorFromToken(string s)
        {
            Dbg.logFormat("onErrorFromToken( {0} )\n\n", s);
            var bytes = new ByteArray();
            bytes.writeString(s);
            // Sends the error text to the peer as command 1500 through the normal send path, so it
            // is dropped if the socket is not connected.
            sendCommand(1500, bytes.memoryStream());
        }
    }
}
