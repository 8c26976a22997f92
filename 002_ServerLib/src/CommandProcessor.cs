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
            // Hero screen (issue 9): the catalogue, the viewer's units, runes, souls, skill points,
            // money (until issue 8's is merged) and tutorial step, and the replies to its requests.
            case CommandFromServer.ALL_STATIC_DATA:
                GlobalCache.staticDataFromBytes(bytes);
                break;
            case CommandFromServer.USER_UNITS:
                GlobalCache.p_viewer.units.Clear();
                for (int i = bytes.ReadByte(); i > 0; i--) { UnitHero unit = new UnitHero(); unit.fromBytes(bytes); GlobalCache.p_viewer.units.Add(unit); }
                break;
            case CommandFromServer.VIEWER_UNIT:
            {
                // A unit the viewer has is read in place (its level, stats and skills after a request).
                int unit_user_id = bytes.ReadInt32();
                bytes.BaseStream.Position = 0;
                UnitHero unit = GlobalCache.p_viewer.getUnit(unit_user_id);
                if (unit == null) GlobalCache.p_viewer.units.Add(unit = new UnitHero());
                unit.fromBytes(bytes);
                ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitChanged, unit_user_id);
                break;
            }
            case CommandFromServer.UNIT_STATS:
            {
                int unit_user_id = bytes.ReadInt32();
                GlobalCache.p_viewer.getUnit(unit_user_id).total_stats.fromBytes(bytes);
                GlobalCache.p_viewer.getUnit(unit_user_id).total_power = bytes.ReadUInt64();
                ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitChanged, unit_user_id);
                break;
            }
            case CommandFromServer.USER_RUNES:
                GlobalCache.p_viewer.runes.Clear();
                for (int i = bytes.ReadUInt16(); i > 0; i--) GlobalCache.p_viewer.runes[(RuneItemId)bytes.ReadUInt16()] = bytes.ReadInt32();
                ClientEventManagerBase.invoke(UIEventManager.heroInfoCollectRunes);
                break;
            case CommandFromServer.RUNE_IS_INSERTED:
            {
                int unit_user_id = bytes.ReadInt32();
                byte runeset_idx = bytes.ReadByte();
                GlobalCache.p_viewer.getUnit(unit_user_id).runes_inserted |= (byte)(1 << runeset_idx);
                ClientEventManagerBase.invoke(() => ClientEventManagerUnits.onRuneIsInserted(unit_user_id, runeset_idx));
                break;
            }
            case CommandFromServer.COLOR_LEVEL_WAS_UP:
            {
                UnitHero unit = GlobalCache.p_viewer.getUnit(bytes.ReadInt32());
                unit.color_level.the_level = bytes.ReadByte();
                unit.runes_inserted = 0;
                ClientEventManagerBase.invoke(SkyViewEventManager.onRefreshUnitRune);
                break;
            }
            case CommandFromServer.ALL_SOULS:
                GlobalCache.p_viewer.souls.Clear();
                for (int i = bytes.ReadByte(); i > 0; i--) GlobalCache.p_viewer.souls[(BarrackItemId)bytes.ReadUInt16()] = bytes.ReadInt16();
                break;
            case CommandFromServer.SKILL_POINTS_INFO:
            {
                bool was_zero = GlobalCache.p_viewer.skill_points == 0;
                GlobalCache.p_viewer.skill_points = bytes.ReadInt16();
                if (was_zero != (GlobalCache.p_viewer.skill_points == 0))
                    ClientEventManagerBase.invoke(SkyViewEventManager.onChangeSkillPointsFromZero);
                ClientEventManagerBase.invoke(UIEventManager.buySkillPoints);
                break;
            }
            case CommandFromServer.THE_MONEY:
                GlobalCache.p_viewer.money.fromBytes(bytes);
                ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerMoney, GlobalCache.p_viewer.money);
                break;
            case CommandFromServer.TUTORIAL_TASK:
            {
                TutorialTaskId task = (TutorialTaskId)bytes.ReadByte();
                ClientEventManagerBase.invoke(() =>
                {
                    Managers.tutorialManager().tutorial_task = task;
                    ClientEventManagerUnits.onTutorialTask();
                });
                break;
            }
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
