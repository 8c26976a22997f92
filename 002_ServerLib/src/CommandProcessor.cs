using System;
using System.Linq;

/// <summary>
/// Hands each command from a server to the reader that the client holds for it. Runs on the
/// socket's thread: readers fill GlobalCache and raise their events through ClientEventManagerBase.
/// </summary>
public static class CommandProcessor
{
    public static ushort maxCommand(ServerConst.ServerKind kind)
    {
        Type commands = kind == ServerConst.ServerKind.MAIN ? typeof(CommandFromServer)
            : kind == ServerConst.ServerKind.BATTLE ? typeof(BattleCommandFromServer) : typeof(ChatCommandsFromServer);
        return Enum.GetValues(commands).Cast<object>().Select(Convert.ToUInt16)
            .Concat(Enum.GetValues(typeof(CommandForAll)).Cast<object>().Select(Convert.ToUInt16)).Max();
    }

    public static void process(ServerConst.ServerKind kind, ushort command, MyBinaryReader bytes)
    {
        if (command == (ushort)CommandForAll.ENABLE_GUI || command == (ushort)CommandForAll.PING_COMMAND)
            return;
        if (kind == ServerConst.ServerKind.MAIN)
            processMain((CommandFromServer)command, bytes);
        else
            Dbg.logWarning("CommandProcessor.process()   {0} command {1} has no reader", kind, command);
    }

    static void processMain(CommandFromServer command, MyBinaryReader bytes)
    {
        Dbg.logFormat("CommandProcessor.processMain( {0} )   {1} bytes", command, bytes.BaseStream.Length);
        switch (command)
        {
            case CommandFromServer.ALL_MAIN_SERVER_INFO:
                ServerChooser.onAllMainServerInfoObtained(bytes);
                break;
            case CommandFromServer.PRIMARY_VIEWER_INFO:
                GlobalCache.viewer_id = bytes.ReadBigUid();
                GlobalCache.p_viewer.uid = GlobalCache.viewer_id;
                GlobalCache.p_viewer.name = bytes.ReadString();
                GlobalCache.p_viewer.level.level = (short)bytes.ReadInt32();
                ClientEventManagerBase.invoke(ClientEventManagerMain.onPrimaryViewerInfo, GlobalCache.viewer_id);
                break;
            case CommandFromServer.BAD_HANDSHAKE:
            case CommandFromServer.ERROR_MSG:
                NetworkErrorProcessor.onNetworkError(ServerConst.ServerKind.MAIN, bytes.ReadString());
                break;
            default:
                Dbg.logWarning("CommandProcessor.processMain()   command {0} has no reader", command);
                break;
        }
    }
}
