/*
 * Plays the server side of the client's socket protocol in tests. A TCP listener on the loopback
 * address takes one client, reads frames byte for byte and sends frames built by frame. A frame is
 * a UInt16 command word, a length, an optional four-byte debug index and the body. Bit 0x8000 of
 * the word selects a UInt32 length over a UInt16 one, and bit 0x4000 drops the debug index.
 * waitFor runs the client's event queue while it polls.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A listener on this machine that the client connects to; reads and writes frames by hand.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port; port reads it back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        Socket client;
        public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public LoopbackServer()
        {
            listener.Start();
        }

        public void accept()
        {
            var task = listener.AcceptSocketAsync();
            Assert.True(task.Wait(30000), "the client did not connect");
            client = task.Result;
            // Reads then fail after 30 seconds of silence instead of hanging.
            client.ReceiveTimeout = 30000;
        }

        byte[] receive(int count)
        {
            var bytes = new byte[count];
            for (int got = 0; got < count;)
            {
                // Receive may return fewer bytes than asked, so the loop goes on until count; a
                // return of 0 means the peer closed.
                int n = client.Receive(bytes, got, count - got, SocketFlags.None);
                if (n == 0) throw new EndOfStreamException();
                got += n;
            }
            return bytes;
        }

        /// <summary>
        /// Reads one frame; returns its command word as sent, flags included.
        /// </summary>
        public ushort readFrame(out byte[] body)
        {
            ushort command = BitConverter.ToUInt16(receive(2), 0);
            // For example, the command word 0x8005 has the long bit set, so a UInt32 length
            // follows it.
            uint length = (command & 0x8000) != 0 ? BitConverter.ToUInt32(receive(4), 0) : BitConverter.ToUInt16(receive(2), 0);
            if ((command & 0x4000) == 0)
                receive(4);
            body = receive((int)length);
            return command;
        }

        public static byte[] frame(ushort command, byte[] body, bool is_long = false, bool debug_idx = true)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((ushort)(command | (is_long ? 0x8000 : 0) | (debug_idx ? 0 : 0x4000)));
            if (is_long) writer.Write((uint)body.Length); else writer.Write((ushort)body.Length);
            // The debug index written is always 7; readFrame skips these four bytes unread.
            if (debug_idx) writer.Write(7u);
            writer.Write(body);
            return stream.ToArray();
        }

        public void send(byte[] bytes)
        {
            client.Send(bytes);
        }

        /// <summary>
        /// Runs the main thread's events until the condition holds.
        /// </summary>
        public static void waitFor(Func<bool> condition, int ms = 30000)
        {
            // Polls every 10 ms and runs queued main-thread events each time, so the client's
            // handlers can change the condition; fails once ms have passed.
            for (int waited = 0; !condition(); waited += 10)
            {
                Assert.True(waited < ms, "timed out");
                Thread.Sleep(10);
                ClientEventManagerBase.processEvents();
            }
        }

        public void Dispose()
        {
            // client is null if accept never ran.
            client?.Close();
            listener.Stop();
        }
    }
}
