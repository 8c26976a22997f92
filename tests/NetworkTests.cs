/*
 * Checks the client's networking against LoopbackServer listeners. connectMain points the URL
 * router at a fresh listener, forces a full reconnect and reads the client's handshake. Tests then
 * send server frames and run events with waitFor, or read the frames the client writes. Token is
 * also fed bytes directly to check how frames are put back together, and the server chooser and
 * URL switching are tested on plain data. Dispose runs after each test: it drops every connection
 * and drains the events that raised, so the next test starts disconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServerLib;
using Xunit;

namespace Tests
{
    public class NetworkTests : IDisposable
    {
        public void Dispose()
        {
            // The flag is raised only around disconnectAll and lowered before the queued events
            // run.
            ServerConnector.system_called_disconnect = true;
            NetworkErrorProcessor.disconnectAll();
            ServerConnector.system_called_disconnect = false;
            ClientEventManagerBase.processEvents();
        }

        internal static byte[] serverList(int port, params (int id, int level, ServerInfo.ServerStatus status, bool online)[] servers)
        {
            var bytes = new ByteArray();
            bytes.writeByte((byte)servers.Length);
            foreach (var s in servers)
            {
                bytes.writeUnsignedShort((ushort)s.id);
                bytes.writeString("Server " + s.id);
                bytes.writeString("127.0.0.1");
                bytes.writeUnsignedShort((ushort)port);
                bytes.writeInt(s.level);
                bytes.writeByte((byte)s.status);
                bytes.writeByte(s.online ? (byte)1 : (byte)0);
                bytes.writeByte(1);
                bytes.writeString("EU");
            }
            return bytes.memoryStream().ToArray();
        }

        static LoopbackServer connectMain(out List<ServerInfo> received)
        {
            var server = new LoopbackServer();
            // The router's list holds only this listener, so the reconnect can only go there.
            UrlRouter.serverList = new List<string> { "127.0.0.1:" + server.port };
            List<ServerInfo> got = null;
            // The handler is installed before the reconnect, so any server list that arrives
            // during it is captured.
            ClientEventManagerMain.onServerInfosReceived = list => got = list;
            NetworkErrorProcessor.doFullReconnect();
            server.accept();
            byte[] body;
            Assert.Equal((ushort)CommandFromClient.HANDSHAKE, server.readFrame(out body));
            // The handshake body is four zero bytes.
            Assert.Equal(new byte[4], body);
            // got is read at return time, so it holds only lists that arrived before the handshake
            // was read.
            received = got;
            return server;
        }

        [Fact]
        public void RepliesArriveWholeAndABrokenFrameIsReportedAsCommand1500()
        {
            List<ServerInfo> got;
            using (var server = connectMain(out got))
            {
                List<ServerInfo> list = null;
                ClientEventManagerMain.onServerInfosReceived = l => list = l;
                // A single plain frame carries a server list with one entry.
                server.send(LoopbackServer.frame((ushort)CommandFromServer.ALL_MAIN_SERVER_INFO, serverList(1, (1, 3, ServerInfo.ServerStatus.NORMAL, true))));
                LoopbackServer.waitFor(() => list != null);
                Assert.Equal("Server 1", list.Single().server_name);
                Assert.Equal("EU", list.Single().firstSupportedRegion);

                // long, without a debug index, two commands in one receive
                list = null;
                var list_of_200 = serverList(1, Enumerable.Range(1, 200).Select(i => (i, i, ServerInfo.ServerStatus.NORMAL, true)).ToArray());
                // The empty ENABLE_GUI frame and the long 200-server list go out in one send, both
                // without a debug index, so the client must split them itself.
                server.send(LoopbackServer.frame((ushort)CommandForAll.ENABLE_GUI, new byte[0], false, false)
                    .Concat(LoopbackServer.frame((ushort)CommandFromServer.ALL_MAIN_SERVER_INFO, list_of_200, true, false)).ToArray());
                LoopbackServer.waitFor(() => list != null);
                // two commands sent one right after the other
                list = null;
                // The same pair goes out as two sends, with the list this time in the short layout
                // and with a debug index.
                server.send(LoopbackServer.frame((ushort)CommandForAll.ENABLE_GUI, new byte[0]));
                server.send(LoopbackServer.frame((ushort)CommandFromServer.ALL_MAIN_SERVER_INFO, list_of_200));
                LoopbackServer.waitFor(() => list != null);
                Assert.Equal(200, list.Count);

                server.send(LoopbackServer.frame(0x3005, new byte[0]));
                byte[] body;
                // The client answers the command word 0x3005 with a frame whose command, masked to
                // its low 12 bits, is 1500 and whose body starts with a string naming the bad
                // header.
                Assert.Equal(1500, server.readFrame(out body) & 0xFFF);
                Assert.Contains("wrong command header 0x3005", new MyBinaryReader(body).ReadString());
            }
        }

        [Fact]
        public void TokenPutsFramesTogetherAndRejectsBadHeaders()
        {
            var got = new List<(ushort, long)>();
            string error = null;
            // The Token records each dispatched command with its body length, and keeps any error
            // text.
            var token = new Token((c, r) => got.Add((c, r.BaseStream.Length)), e => error = e, 1005, 0);
            byte[] sent;
            int header = HeaderProcessor.generateHeader(out sent, 5, 70000);
            // generateHeader for command 5 with a 70000-byte body sets the long bit, giving
            // 0x8005.
            Assert.Equal(0x8005, BitConverter.ToUInt16(sent, 0));
            var data = sent.Concat(LoopbackServer.frame(6, new byte[3])).Concat(LoopbackServer.frame(7, new byte[2], false, false)).ToArray();
            bool is_error;
            // The bytes arrive in four slices: the first byte, the other nine bytes of the
            // ten-byte long header (2 + 4 + 4), the 70000-byte body, then frames 6 and 7 together.
            // processData runs after each slice and must report no error.
            foreach (var part in new[] { data.Take(1), data.Skip(1).Take(9), data.Skip(10).Take(70000), data.Skip(70010) })
            {
                token.addData(part.ToArray(), 0, part.Count());
                token.processData(out is_error);
                Assert.False(is_error);
            }
            // Bodies are delivered whole, in order, with their lengths.
            Assert.Equal(new[] { ((ushort)5, 70000L), ((ushort)6, 3L), ((ushort)7, 2L) }, got);

            // Command 1006 in an 8-byte frame (2 + 2 + 4, empty body) is rejected; the error names
            // it as 0x03EE, and nothing more is dispatched.
            token.addData(LoopbackServer.frame(1006, new byte[0]), 0, 8);
            token.processData(out is_error);
            Assert.True(is_error);
            Assert.Contains("0x03EE", error);
            Assert.Equal(3, got.Count);
        }

        [Fact]
        public void EveryRequestReachesTheServerInItsLayout()
        {
            List<ServerInfo> got;
            using (var main = connectMain(out got))
            using (var battle = new LoopbackServer())
            {
                // the battle server connected, the client says who it is
                GlobalCache.viewer_id = new BigUid(0x0102);
                BattleModel.joining_battle = true;
                QSockFactory.connect(ServerConst.ServerKind.BATTLE, "127.0.0.1", battle.port);
                battle.accept();
                byte[] handshake;
                Assert.Equal((ushort)BattleCommandFromClient.BSERVER_HANDSHAKE, battle.readFrame(out handshake));
                // The battle handshake body carries the viewer id: 0x0102 as eight little-endian
                // bytes, 0201000000000000.
                Assert.Equal("0201000000000000", Convert.ToHexString(handshake));
                // Each entry pairs a call with the server it must reach, its command and its body
                // as hex; an empty string means an empty body.
                var requests = new (Func<bool> call, LoopbackServer server, Enum command, string body)[] {
                    (() => ServerBattle.sendClientIsReadyForBattle(7), battle, BattleCommandFromClient.CLIENT_IS_READY_FOR_BATTLE, "07000000"),
                    (() => ServerBattle.hitAnimationEnded(3), battle, BattleCommandFromClient.HIT_ANIMATION_ENDED, "0300"),
                    (() => ServerBattle.makeHit(2), battle, BattleCommandFromClient.BATTLE_MAKE_HIT, "02"),
                    (() => ServerBattle.useSkill(1, (SkillItemId)9), battle, BattleCommandFromClient.BATTLE_USE_SKILL, "010900"),
                    (() => ServerBattle.setAutobattle(true), battle, BattleCommandFromClient.SET_AUTOBATTLE, "01"),
                    (() => ServerBattle.setPause(false), battle, BattleCommandFromClient.SET_PAUSE, "00"),
                    (() => ServerBattle.doFastBattle(), battle, BattleCommandFromClient.BATTLE_FAST_END, ""),
                    (() => ServerBattle.doFastWinDev(true, false), battle, BattleCommandFromClient.BATTLE_FAST_WIN_DEV, "0100"),
                    (() => ServerBattle.doSurrender(), battle, BattleCommandFromClient.BATTLE_SURRENDER, ""),
                    (() => ServerBattle.doEscape(), battle, BattleCommandFromClient.BATTLE_ESCAPE, ""),
                    (() => ServerBattle.tutorialMakeCurUnitHit(), battle, BattleCommandFromClient.TUTORIAL_MAKE_CUR_UNIT_HIT, ""),
                    (() => ServerBattle.tutorialUseCurUnitSkill(true), battle, BattleCommandFromClient.TUTORIAL_USE_CUR_UNIT_SKILL, "01"),
                    (() => ServerBattle.terminateTutorialBattle(), battle, BattleCommandFromClient.TERMINATE_TUTORIAL_BATTLE, ""),
                    (() => ServerCrusade.crusadePrizeRequest(), main, CommandFromClient.CRUSADE_PRIZE_REQUEST, ""),
                    (() => ServerCrusade.startNewCrusade(), main, CommandFromClient.START_NEW_CRUSADE, ""),
                    (() => ServerCrusade.setCrusadeBrigade(new BrigadeSet()), main, CommandFromClient.SET_CRUSADE_BRIGADE, "0500000000000000000000"),
                    (() => ServerCrusade.startCrusadeBattle(), main, CommandFromClient.START_CRUSADE_BATTLE, "00"),
                    (() => ServerInventory.buySlot(3), main, CommandFromClient.UNIT_INVENTORY_BUY_SLOT, "03000000"),
                    (() => ServerInventory.moveItem(4, true), main, CommandFromClient.SHOP_MOVE_ITEM, "0400000001"),
                    (() => ServerInventory.userItemIncLevel(5), main, CommandFromClient.USER_ITEM_INC_LEVEL, "05000000"),
                    (() => ServerInventory.changeItemOwner(6, 7), main, CommandFromClient.SHOP_CHANGE_ITEM_OWNER, "0600000007000000"),
                    (() => ServerMissions.startMissionBattle(1, 2), main, CommandFromClient.START_MISSION_BATTLE, "010200"),
                    (() => ServerMissions.raidMissionBattle(1, 2, 3), main, CommandFromClient.RAID_MISSION_BATTLE, "01028003"),
                    (() => ServerMissions.openPortalMissionDlg(1, 2), main, CommandFromClient.OPEN_PORTAL_DLG, "0102"),
                    (() => ServerMissions.getTaskMissionAward(1, 2), main, CommandFromClient.GET_TASK_MISSION_AWARD, "0102"),
                    (() => ServerMissions.getAwardMapPassed(1, 3), main, CommandFromClient.GET_MISSION_MAP_PASSED_AWARD, "0103"),
                    (() => ServerMissions.openTaskMission(1, 2), main, CommandFromClient.OPEN_TASK_MISSION, "0102"),
                    (() => ServerPayment.initiatePayment(ProductId.PI_BASIC_2), main, CommandFromClient.INITIATE_PAYMENT, "0200"),
                    (() => ServerPayment.initiatePaymentDev(ProductId.PI_BASIC_3), main, CommandFromClient.INITIATE_PAYMENT_DEV, "0300"),
                    (() => ServerPayment.limitedOfferShown(), main, CommandFromClient.LIMITED_OFFER_SHOWN, ""),
                    (() => ServerPayment.processPayment("a", "b", "c"), main, CommandFromClient.PROCESS_PAYMENT, "010061000001006200000100630000"),
                    (() => ServerPerson.buyChestPrizes(ChestPrizeType.CHEST_PRIZE_10_GOLD), main, CommandFromClient.BUY_CHEST_PRIZES, "02"),
                    (() => ServerPerson.alchemy(), main, CommandFromClient.ALCHEMY, ""),
                    (() => ServerPerson.getBonusesForSubscriptions(), main, CommandFromClient.GET_BONUSES_FOR_SUBSCRIPTIONS, ""),
                    (() => ServerRunes.assembleRune((RuneItemId)2, 3), main, CommandFromClient.ASSEMBLE_RUNE, "020003000000"),
                    (() => ServerShop.buyItem(ShopItemId.SI_INVICTUS_ARMOR, MoneyType.MONEY_CRYSTALS, 9, true), main, CommandFromClient.SHOP_BUY_ITEM, "01000900000001"),
                    (() => ServerUnits.moveUnit(1, UnitPos.POS_N2), main, CommandFromClient.BARRACKS_MOVE_UNIT, "0100000001"),
                    (() => ServerUnits.getUnitInfo(new BigUid(5), 2), main, CommandFromClient.GET_UNIT_INFO, "050000000000000002000000"),
                    (() => ServerUnits.incUnitSkill(1, (SkillItemId)4), main, CommandFromClient.IMPROVE_SKILL, "010000000400"),
                    (() => ServerUnits.insertRune(1, 2), main, CommandFromClient.INSERT_RUNES, "010000000102"),
                    (() => ServerUnits.insertRunes(1, new List<byte> { 2, 3 }), main, CommandFromClient.INSERT_RUNES, "01000000020203"),
                    (() => ServerUnits.upParamsBySoul(1, 2), main, CommandFromClient.UP_PARAMS_BY_SOUL, "0100000002"),
                    (() => ServerUnits.usePotionToUnit(1, 2), main, CommandFromClient.USE_POTION, "0100000002"),
                    (() => ServerUnits.colorLevelUp(1), main, CommandFromClient.COLOR_LEVEL_UP, "01000000"),
                    (() => ServerUnits.buyEnergyForUnits(), main, CommandFromClient.BUY_ENERGY, ""),
                    (() => ServerUnits.buySkillPoints(), main, CommandFromClient.BUY_SKILL_POINTS, ""),
                    (() => ServerWorks.addWork(StoneType.STONE_TYPE_1, 2), main, CommandFromClient.ADD_WORK, "0102"),
                    (() => ServerWorks.speedUpWork(1), main, CommandFromClient.SPEED_UP_WORK, "01000000"),
                    (() => ServerWorks.getWorkResult(1), main, CommandFromClient.GET_WORK_RESULT, "01000000"),
                    (() => ServerWorks.openWorkshopSlot(), main, CommandFromClient.OPEN_WORKSHOP_SLOT, ""),
                };
                foreach (var request in requests)
                {
                    Assert.True(request.call());
                    byte[] body;
                    // Each call must return true and produce the next frame on its server.
                    // readFrame returns the word with its flags, so that word must equal the enum
                    // value exactly.
                    Assert.Equal(Convert.ToUInt16(request.command), request.server.readFrame(out body));
                    // Bodies are compared as hex, ignoring case.
                    Assert.Equal(request.body, Convert.ToHexString(body), ignoreCase: true);
                }
            }
        }

        [Fact]
        public void TheRecommendedServerFollowsLevelStatusAndPing()
        {
            List<ServerInfo> got;
            using (var router = connectMain(out got))
            {
                List<ServerInfo> list = null;
                ClientEventManagerMain.onServerInfosReceived = l => list = l;
                router.send(LoopbackServer.frame((ushort)CommandFromServer.ALL_MAIN_SERVER_INFO, serverList(1,
                    (1, 5, ServerInfo.ServerStatus.NORMAL, true), (2, 0, ServerInfo.ServerStatus.CLOSED, true),
                    (3, 9, ServerInfo.ServerStatus.CLOSED, true), (4, 30, ServerInfo.ServerStatus.NORMAL, false),
                    (5, 9, ServerInfo.ServerStatus.NORMAL, true))));
                LoopbackServer.waitFor(() => list != null);
                // closed without a level and offline servers are passed over; the level tie goes to the lower ping
                list[2].ping_time = 40;
                list[4].ping_time = 30;
                // With pings of 40 and 30 server 5 wins; once server 3 drops to 20, server 3 wins.
                Assert.Equal(5, ServerChooser.getRecommendedServerInfo().server_id);
                list[2].ping_time = 20;
                Assert.Equal(3, ServerChooser.getRecommendedServerInfo().server_id);
            }
        }

        [Fact]
        public void AUrlMovesToTheNextServerAndOneOnNoListedServerIsKept()
        {
            UrlRouter.serverList = new List<string> { "http://a/", "http://b/" };
            URLClass url = "http://b/x.bundle";
            // From b, the last listed server, the URL moves to a, wrapping back to the start.
            url.switchServer();
            Assert.Equal("http://a/x.bundle", url.ToString());
            url = "http://c/x.bundle";
            // A host not in the list is left unchanged, and urlWithoutServer is then the whole
            // URL.
            url.switchServer();
            Assert.Equal("http://c/x.bundle", url.ToString());
            Assert.Equal("http://c/x.bundle", url.urlWithoutServer);
        }

        [Fact]
        public void ASilentServerIsDisconnectedByTheWatchdog()
        {
            List<ServerInfo> got;
            using (var server = connectMain(out got))
            {
                string reason = null;
                ClientEventManagerMain.onNetworkError = r => reason = r;
                // No frame follows the handshake, so the watchdog's error is awaited for up to 35
                // seconds, more than waitFor's default 30.
                LoopbackServer.waitFor(() => reason != null, 35000);
                Assert.Equal("server does not answer", reason);
                // a request goes nowhere
                ushort sent = 0;
                // onOutCommand reports any command leaving the client; it still holds 0 after the
                // events run, so the disconnected client sent nothing.
                ClientEventManagerMain.onOutCommand = command => sent = command;
                ServerUnits.buySkillPoints();
                ClientEventManagerBase.processEvents();
                Assert.Equal(0, sent);
            }
        }
    }
}
