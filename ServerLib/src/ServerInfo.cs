using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One main server of the list the server sends (CommandFromServer.ALL_MAIN_SERVER_INFO).
/// </summary>
public class ServerInfo
{
    public enum ServerStatus : byte
    {
        NORMAL = 0,
        OVERPOPULATED = 1,
        CLOSED = 2,
    }

    public ushort server_id;
    public string server_name;
    public string host;
    public int port;
    /// <summary>
    /// The viewer's level on this server, 0 when he has none.
    /// </summary>
    public Int32 level;
    public ServerStatus serverStatus;
    public bool is_connected;
    public string[] regions = new string[0];
    /// <summary>
    /// Milliseconds to open a connection, measured by requestLevel; -1 until then or when it fails.
    /// </summary>
    public int ping_time = -1;

    public event Action onLevelAquired = () => { };

    public string firstSupportedRegion { get { return regions.Length > 0 ? regions[0] : string.Empty; } }

    public bool hasLevel()
    {
        return level > 0;
    }

    public void fromBytesFull(MyBinaryReader bytes)
    {
        server_id = bytes.ReadUInt16();
        server_name = bytes.ReadString();
        host = bytes.ReadString();
        port = bytes.ReadUInt16();
        level = bytes.ReadInt32();
        serverStatus = (ServerStatus)bytes.ReadByte();
        is_connected = bytes.ReadByte() != 0;
        regions = new string[bytes.ReadByte()];
        for (int i = 0; i < regions.Length; i++)
            regions[i] = bytes.ReadString();
    }

    /// <summary>
    /// Measures the ping to this server on a worker thread, then raises onLevelAquired there.
    /// </summary>
    public void requestLevel()
    {
        new Thread(() =>
        {
            var sw = Stopwatch.StartNew();
            try
            {
                using (var client = new TcpClient())
                {
                    ping_time = client.ConnectAsync(host, port).Wait(2000) ? (int)sw.ElapsedMilliseconds : -1;
                }
            }
            catch (Exception e)
            {
                Dbg.logWarning("ServerInfo.requestLevel()   server_id {0}   {1}", server_id, e.Message);
                ping_time = -1;
            }
            onLevelAquired();
        }) { IsBackground = true }.Start();
    }
}
