/*
 * These tests drive the game's battle screens through the headless engine loop. The
 * BattleGameTests facts open a location, then tap, click or drag objects found by path, wait with
 * frames on a condition and assert on texts, logged messages and the viewer's state. They all run
 * on one shared game through the "game" collection, so they put back much of what they change
 * (energy, experience and level, VIP level, tickets, dead crusade heroes) and end with back, often
 * in finally blocks so a failing assert still restores it. BattleRuleTests check model rules
 * without a scene, swapping static prize tables and restoring them afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    /// <summary>
    /// A mission's prepare dialog, its battle on the battle server stand-in and
    /// its result, and raids; the boss rules, battle and prize; the crusade's brigade, its battle and its end.
    /// </summary>
    [Collection("game")]
    public class BattleGameTests
    {
        /// <summary>
        /// Path prefix inside the crusade brigade dialog; the drags and asserts add the team slots
        /// and the reserve list to it.
        /// </summary>
        const string CRUSADE = "Dlg/DlgChangeCrusadeBrigade 1/ContentDlg/";

        /// <summary>
        /// xUnit passes in the collection's shared GameFixture; the constructor keeps nothing from
        /// it.
        /// </summary>
        public BattleGameTests(GameFixture game) { }

        /// <summary>
        /// Asks the scene manager for the missions view and steps one frame of 1/30 s before the
        /// caller looks up mission objects.
        /// </summary>
        static void toMissions()
        {
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMAP);
            EngineLoop.Step(1f / 30f);
        }

        /// <summary>
        /// Closes every dialog and goes back to the main menu, then waits until the info tooltip is
        /// gone, since the prepare dialog opens that tooltip and it could otherwise be found by the
        /// next fact.
        /// </summary>
        static void back()
        {
            Managers.dlgManager().CloseAllDlg();
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU);
            frames(() => find("Dlg/TooltipInfo 1") == null);
        }

        [Fact]
        public void PrepareDialogShowsMissionAndBrigade()
        {
            toMissions();
            find("Missions/Mission1_1").GetComponent<MissionScript>().onColliderClick();
            frames(() => find("Dlg/DlgPrepareBattle 1") != null);
            string dlg = "Dlg/DlgPrepareBattle 1/";
            Assert.Equal("Mission 1-1", text(dlg + "txt_title"));
            Assert.StartsWith("Stars: ", text(dlg + "ContentDlg/MissionStars/TextStars"));
            // The first team slot, Ava0, shows the energy of hero 11, so its text is built from
            // that unit.
            UnitHero unit = GlobalCache.p_viewer.getUnit(11);
            Assert.Equal("Energy " + unit.energy, text(dlg + "ContentDlg/ContentTeams/ContentTeam0/Ava0/TextEnergy"));
            // the brigade's power, whatever the hero screen's tests raised
            Assert.Equal(GlobalCache.p_viewer.units.Where(u => u.inBrigade).Aggregate(0UL, (sum, u) => sum + u.totalPower).ToString(), text(dlg + "ContentDlg/ContentTeams/ContentTeam0/PowerTeam/TextValue"));
            // Opening the prepare dialog also shows this tooltip about free item slots.
            Assert.Equal("Your heroes have free item slots", text("Dlg/TooltipInfo 1/Content/Text"));
            Assert.True(find(dlg + "btn_ok").GetComponent<ButtonScript>().IsInteractive);
            back();
            // without energy the battle button tells why
            byte energy = unit.energy;
            // The energy is saved first and put back after the check, because the other facts use
            // the same viewer.
            unit.energy = 0;
            toMissions();
            find("Missions/Mission1_1").GetComponent<MissionScript>().onColliderClick();
            frames(() => find("Dlg/DlgPrepareBattle 1") != null);
            // log captures what the tap writes; with zero energy the OK writes this reason.
            Assert.Contains("Your heroes have no energy left", log(() => tap(dlg + "btn_ok")));
            unit.energy = energy;
            back();
        }

        [Fact]
        public void HitsTakeHealthUntilASideFallsAndAWinPaysAndRaisesTheLevel()
        {
            // Both the Program.state viewer and GlobalCache.p_viewer are changed here, and the
            // finally block restores each of them.
            ViewerState viewer = Program.state.viewer;
            int exp = viewer.exp;
            long gold = GlobalCache.p_viewer.money.gold;
            // the win's 60 experience reach level 13
            viewer.exp = viewer.level_exp[12] - 60;
            try
            {
                toMissions();
                find("Missions/Mission1_2").GetComponent<MissionScript>().onColliderClick();
                frames(() => find("Dlg/DlgPrepareBattle 1") != null);
                tap("Dlg/DlgPrepareBattle 1/btn_ok");
                // The battle is ready for input once unit 1's state text exists and the main line
                // reads "Your hit".
                frames(() => find("Battle/Units/Unit1/TextState") != null && text("Battle/State/tmStateMain") == "Your hit");
                BattleProcessor battle = CurState.cur_battle_processor;
                // the hero's hit, then the enemy's
                Assert.Contains("ServerBattle.makeHit( target_idx 1 )", log(() => tap("Battle/Units/Unit1")));
                // After the enemy replies, the counter reads round 2 of 40. units_order[1], the
                // target at index 1, has lost health to the hero, and units_order[0] has lost
                // health to the enemy.
                frames(() => text("Battle/State/tmStateSub") == "Round 2/40");
                Assert.True(battle.units_order[1].curHealth < battle.units_order[1].maxHealth);
                Assert.True(battle.units_order[0].curHealth < battle.units_order[0].maxHealth);
                // autobattle hits on until the enemy falls
                tap("Battle/BtnFastBattle");
                frames(() => text("Battle/State/tmStateMain") == "Autobattle");
                frames(() => find("Dlg/DlgVictoryMission 1") != null);
                Assert.Equal("Victory", text("Dlg/DlgVictoryMission 1/txt_title"));
                Assert.Equal(0, battle.units_order[1].curHealth);
                Assert.Equal("200", text("Dlg/DlgVictoryMission 1/ContentDlg/ContentMoney/TextValue"));
                // The damage stats and the new level are waited for with frames rather than read
                // at once after the victory dialog.
                frames(() => text("Battle/Stats/tm_damage_made") == "630");
                frames(() => GlobalCache.p_viewer.level.level == 13);
                Assert.Equal(gold + 200, GlobalCache.p_viewer.money.gold);
                tap("Dlg/DlgVictoryMission 1/btn_ok");
                frames(() => Managers.scnManager().cur_location == SceneLocationId.LOC_MISSIONS);
            }
            finally
            {
                // The level goes back to 12 on both viewers and the experience to its saved value,
                // so later facts see the viewer as before, even after a failed assert.
                viewer.level = 12;
                viewer.exp = exp;
                GlobalCache.p_viewer.level.level = 12;
                back();
            }
        }

        [Fact]
        public void RaidListsEachRaidsAwards()
        {
            // more than one raid at a time takes VIP 2
            byte vip_level = GlobalCache.p_viewer.vip_info.vip_level;
            // VIP 2 lets the add button raise the raid count.
            GlobalCache.p_viewer.vip_info.vip_level = 2;
            toMissions();
            tap("Missions/Mission1_1/Raid");
            frames(() => find("Dlg/DlgPrepareRaidBattle 1") != null);
            // One press on add raises the count from 01 to 02.
            tap("Dlg/DlgPrepareRaidBattle 1/ContentDlg/CountContent/CountSelector/BtnAddRaidsCount");
            Assert.Equal("02", text("Dlg/DlgPrepareRaidBattle 1/ContentDlg/CountContent/CountSelector/TextRaidsCount"));
            tap("Dlg/DlgPrepareRaidBattle 1/btn_ok");
            frames(() => find("Dlg/DlgVictoryRaidMission 1") != null);
            // Each RaidBattleAwardsBlockUI in the victory dialog holds one raid's title. The
            // titles are sorted so the check does not depend on the order the search returns them
            // in.
            var titles = Object.FindObjectsOfType(typeof(RaidBattleAwardsBlockUI)).Cast<RaidBattleAwardsBlockUI>().Select(b => b.transform.Find("ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>().text);
            Assert.Equal(new[] { "Raid 1", "Raid 2" }, titles.OrderBy(t => t));
            back();
            GlobalCache.p_viewer.vip_info.vip_level = vip_level;
        }

        [Fact]
        public void RaidCountIsCappedByTicketsAndTwentyAndChangedOnlyWithVip()
        {
            // had keeps the raid ticket count so the finally block can restore it.
            var tickets = GlobalCache.p_viewer.person_tickets_info.tickets;
            int had = tickets[TicketId.RAID];
            byte vip_level = GlobalCache.p_viewer.vip_info.vip_level;
            string count = "Dlg/DlgPrepareRaidBattle 1/ContentDlg/CountContent/";
            try
            {
                GlobalCache.p_viewer.vip_info.vip_level = 2;
                tickets[TicketId.RAID] = 35;
                toMissions();
                tap("Missions/Mission1_1/Raid");
                frames(() => find("Dlg/DlgPrepareRaidBattle 1") != null);
                // With 35 tickets, BtnDoRaids2 sets 20: the count stops at twenty even when there
                // are more tickets.
                tap(count + "BtnDoRaids2");
                Assert.Equal("20", text(count + "CountSelector/TextRaidsCount"));
                // Dropping to 8 tickets and raising the tickets event shows 08, because the dialog
                // reads the count again on that event, capped now by the tickets.
                tickets[TicketId.RAID] = 8;
                ClientEventManagerMain.onPersonTicketsInfo();
                Assert.Equal("08", text(count + "CountSelector/TextRaidsCount"));
                // without VIP 2 one raid, without a ticket none: each says so
                GlobalCache.p_viewer.vip_info.vip_level = 0;
                tickets[TicketId.RAID] = 0;
                ClientEventManagerMain.onPersonTicketsInfo();
                // With VIP 0 the count is 01 even with no tickets left; the OK then logs the
                // missing ticket, and add opens the need-money dialog.
                Assert.Equal("01", text(count + "CountSelector/TextRaidsCount"));
                Assert.Contains("Not enough raid tickets", log(() => tap("Dlg/DlgPrepareRaidBattle 1/btn_ok")));
                tap(count + "CountSelector/BtnAddRaidsCount");
                frames(() => find("Dlg/DlgNeedMoney 1") != null);
                Assert.Equal("Several raids at once need VIP 2", text("Dlg/DlgNeedMoney 1/txt_subtitle"));
            }
            finally
            {
                tickets[TicketId.RAID] = had;
                GlobalCache.p_viewer.vip_info.vip_level = vip_level;
                back();
            }
        }

        /// <summary>
        /// Like toMissions, but for any location, with the main menu as the second scene.
        /// </summary>
        static void to(SceneLocationId location)
        {
            Managers.scnManager().setViewScene(location, SceneLocationId.LOC_MAINMENU);
            EngineLoop.Step(1f / 30f);
        }

        // A finger pressed on one object, picked up sideways, and let go over the other.
        static void drag(string from, string to)
        {
            GameObject go = find(from);
            // start is 30 units right of the origin, and move is the world offset from the dragged
            // object to the target. The loop moves the pointer in six steps, i = 0 to 5, to start
            // + move * i/5; for example i = 2 puts it at start + 0.4 * move.
            Vector3 start = new Vector3(30f, 0f, 0f), move = find(to).transform.position - go.transform.position;
            EngineLoop.SetMouse(Vector3.zero, true);
            // The press goes straight to the dragged object with the button down and the pointer
            // at zero, before the pointer jumps to start.
            EngineLoop.Send(go, "OnMouseDown", false);
            for (int i = 0; i <= 5; i++) { EngineLoop.SetMouse(start + move * (i / 5f), true); EngineLoop.Step(1f / 30f); }
            // The button is let go at the end point, and one more frame lets the drop be handled
            // there.
            EngineLoop.SetMouse(start + move, false);
            EngineLoop.Step(1f / 30f);
        }

        /// <summary>
        /// Waits for the player's turn, then opens the battle menu and taps the given button.
        /// btn_fast_battle lets the fight finish, and in the crusade defeat fact btn_ok is followed
        /// by a Defeat result.
        /// </summary>
        static void endBattle(string menu_btn)
        {
            frames(() => find("Battle/State/tmStateMain") != null && text("Battle/State/tmStateMain") == "Your hit");
            tap("Battle/BtnMenuBattle");
            tap("Dlg/DlgBattleMenu 1/" + menu_btn);
        }

        [Fact]
        public void BossBattleEndsWithThePrizeThatIsGot()
        {
            to(SceneLocationId.LOC_MAINMAP);
            tap("MainMap/BossRules");
            frames(() => find("Dlg/DlgBossRules 1") != null);
            // The rules text starts with the first tier: 3 wins pay 10 crystals and 500 gold.
            Assert.StartsWith("Prizes for boss wins:\n3 wins: 10 crystals and 500 gold", text("Dlg/DlgBossRules 1/txt_subtitle"));
            Managers.dlgManager().CloseAllDlg();
            // the last tier's prize has no button to fight on; the dialog is closed
            Program.state.battles.bosses_won = 19;
            tap("MainMap/Boss");
            endBattle("btn_fast_battle");
            frames(() => find("Dlg/DlgBossPrize 1") != null);
            Assert.Null(find("Dlg/DlgBossPrize 1/btn_cancel"));
            tap("Dlg/DlgBossPrize 1/btn_close");
            frames(() => find("Dlg/DlgBossPrize 1") == null);
            // With 2 wins the next win is the third, which is the first tier's 10 crystals; the OK
            // adds them.
            Program.state.battles.bosses_won = 2;
            long crystals = GlobalCache.p_viewer.money.crystal_money;
            tap("MainMap/Boss");
            endBattle("btn_fast_battle");
            frames(() => find("Dlg/DlgBossPrize 1") != null);
            Assert.Equal("You have 3 wins. 10 crystals", text("Dlg/DlgBossPrize 1/ContentDlg/ContentWinsCount/TextWinsCount"));
            Assert.Equal("Fight on", text("Dlg/DlgBossPrize 1/btn_cancel/btn_name"));
            tap("Dlg/DlgBossPrize 1/btn_ok");
            frames(() => find("Dlg/DlgBossPrize 1") == null);
            Assert.Equal(crystals + 10, GlobalCache.p_viewer.money.crystal_money);
            // the next prize waits: the entrance says how long
            Assert.Contains("Next boss fight in 59:", log(() => tap("MainMap/Boss")));
            back();
        }

        [Fact]
        public void CrusadeBrigadeMovesLivingHeroesSavesAndFights()
        {
            to(SceneLocationId.LOC_CRUSADE);
            tap("Crusade/Brigade");
            frames(() => find("Dlg/DlgChangeCrusadeBrigade 1") != null);
            // each change is saved: the server's reply has come back before the next one
            int replies = 0;
            System.Action saved = () => replies++;
            // The handler counts replies. It is taken off again after the second drag, so later
            // events cannot change this local.
            ClientEventManagerCrusade.onCrusadePlayerBrigade += saved;
            drag(CRUSADE + "TeamContent/Ava0", CRUSADE + "ReserveContent");
            frames(() => replies == 1);
            // With slot 0 emptied into the reserve, the saved brigade's first place holds
            // NO_HERO_ID, and OK stops being interactive.
            Assert.Equal(BarrackItemId.NO_HERO_ID, GlobalCache.p_viewer.crusade.player_brigade.asArray()[0]);
            Assert.False(find("Dlg/DlgChangeCrusadeBrigade 1/btn_ok").GetComponent<ButtonScript>().IsInteractive);
            // A living hero's name ends in a space where a dead one's ends in "(dead)", as the
            // sniper's text below shows.
            Assert.Equal("HERO_WAR_MASTER ", text(CRUSADE + "ReserveContent/contentContainer/reserve_acb(Clone)/TextName"));
            drag(CRUSADE + "ReserveContent/contentContainer/reserve_acb(Clone)", CRUSADE + "TeamContent/Ava0");
            frames(() => replies == 2);
            ClientEventManagerCrusade.onCrusadePlayerBrigade -= saved;
            Assert.Equal(BarrackItemId.HERO_WAR_MASTER, GlobalCache.p_viewer.crusade.player_brigade.asArray()[0]);
            // the dead sniper stays in the reserve
            Assert.Equal("HERO_SNIPER (dead)", text(CRUSADE + "ReserveContent/contentContainer/reserve_acb(Clone)/TextName"));
            drag(CRUSADE + "ReserveContent/contentContainer/reserve_acb(Clone)", CRUSADE + "TeamContent/Ava3");
            // The dead sniper dropped on slot 3 does not take it, so that slot has no name text.
            Assert.Null(find(CRUSADE + "TeamContent/Ava3/TextName"));
            tap("Dlg/DlgChangeCrusadeBrigade 1/btn_ok");
            endBattle("btn_fast_battle");
            frames(() => find("Dlg/DlgVictoryCrusade 1") != null);
            Assert.StartsWith("Crusade mission ", text("Dlg/DlgVictoryCrusade 1/ContentDlg/ContentPrize/TextMissionNumber"));
            // The crusade win pays 150.
            Assert.Equal("150", text("Dlg/DlgVictoryCrusade 1/ContentDlg/ContentMoney/TextValue"));
            tap("Dlg/DlgVictoryCrusade 1/btn_ok");
            frames(() => Managers.scnManager().cur_location == SceneLocationId.LOC_CRUSADE);
            back();
        }

        [Fact]
        public void CrusadeDefeatEndsTheCrusadeWithTheTimeToTheNext()
        {
            to(SceneLocationId.LOC_CRUSADE);
            tap("Crusade/Brigade");
            frames(() => find("Dlg/DlgChangeCrusadeBrigade 1") != null);
            tap("Dlg/DlgChangeCrusadeBrigade 1/btn_ok");
            endBattle("btn_ok");
            try
            {
                frames(() => find("Dlg/DlgVictoryCrusade 1") != null);
                Assert.Equal("Defeat", text("Dlg/DlgVictoryCrusade 1/txt_title"));
                tap("Dlg/DlgVictoryCrusade 1/btn_ok");
                frames(() => find("Dlg/DlgCrusadeEnd 1") != null);
                Assert.Equal("All your heroes have fallen.", text("Dlg/DlgCrusadeEnd 1/txt_subtitle"));
                Assert.StartsWith("Next crusade in ", text("Dlg/DlgCrusadeEnd 1/ContentDlg/TextTimer"));
            }
            finally
            {
                // the war master lives again for the other tests
                Program.state.battles.crusade_dead.Remove(1);
                // Both records of the defeat are cleared: index 1 from the Program.state dead list
                // and the war master's entry from the client's unit health.
                GlobalCache.p_viewer.crusade.units_health.Remove(BarrackItemId.HERO_WAR_MASTER);
                back();
            }
        }
    }

    /// <summary>
    /// The battles' rules: a unit's state, the panel's lines, the boss prize tiers.
    /// </summary>
    public class BattleRuleTests
    {
        [Fact]
        public void UnitStateKeepsMaximaAndReadsVictimFlags()
        {
            var b = new ByteArray();
            // The first two ints go to readMaxHealthMana; 500 is the max health the last assert
            // reads. Then come two states of two ints and three bytes each: 250, 0, flags 0x05, 2,
            // 7, and then 0, 40, flags 0x02, 0, 0.
            b.writeInt(500); b.writeInt(100); b.writeInt(250); b.writeInt(0); b.writeByte(0x05); b.writeByte(2); b.writeByte(7);
            b.writeInt(0); b.writeInt(40); b.writeByte(0x02); b.writeByte(0); b.writeByte(0);
            var r = new MyBinaryReader(b.memoryStream().ToArray());
            var state = new UnitBattleState();
            state.readMaxHealthMana(r); state.fromBytes(r);
            // Flags 0x05 set bits 0 and 2, which read as miss and poison, with no immune hit.
            Assert.True(state.wasMiss && state.wasPoison && !state.wasImmuneHit);
            state.fromBytes(r);
            // The second state has health 0, so the unit is not alive, yet the max health stays at
            // 500. Its flags 0x02 set only bit 1: an immune hit, and the miss is cleared.
            Assert.Equal(500, state.max_health);
            Assert.False(state.isAlive);
            Assert.True(state.wasImmuneHit && !state.wasMiss);
        }

        [Fact]
        public void AutobattleLineStaysUntilSwitchedOff()
        {
            // setTextStateMain(TeamIdx) compares the turn with the viewer's team, so the second
            // team's turn is the enemy's.
            BattleModel.viewer_team_idx = TeamIdx.TEAM_IDX_FIRST;
            var go = new GameObject("PanelStateTest");
            go.SetActive(false);
            var panel = go.AddComponent<BattlePanelUIState>();
            tk2dTextMesh main = go.transform.Find("tmStateMain").GetComponent<tk2dTextMesh>();
            // With autobattle on, the enemy's turn still shows the autobattle line; once it is
            // switched off, the same turn shows the enemy-hit line.
            panel.setTextStateMain(true);
            panel.setTextStateMain(TeamIdx.TEAM_IDX_SECOND);
            Assert.Equal(DialogsS.PANEL_BATTLE_AUTOBATTLE_ON, main.text);
            panel.setTextStateMain(false);
            panel.setTextStateMain(TeamIdx.TEAM_IDX_SECOND);
            Assert.Equal(DialogsS.PANEL_BATTLE_ENEMY_HIT, main.text);
            Object.Destroy(go);
        }

        [Fact]
        public void BossPrizeOnlyAtATierAndNotPastTheDailyLimit()
        {
            byte[] counts = Bosses.BOSSES_FIGHTS_COUNTS; int[] crystals = Bosses.BOSSES_CRYSTAL_PRIZES; byte per_day = Bosses.BOSSES_PRIZES_PER_DAY;
            // Two tiers: 3 wins pay 10 crystals and 5 wins pay 20, with at most one prize a day.
            Bosses.BOSSES_FIGHTS_COUNTS = new byte[] { 3, 5 }; Bosses.BOSSES_CRYSTAL_PRIZES = new[] { 10, 20 }; Bosses.BOSSES_PRIZES_PER_DAY = 1;
            try
            {
                // 4 wins falls between the tiers, so there is no prize; 5 is the second tier,
                // worth 20 crystals, and also the last one.
                Assert.False(BossesModel.isPrizeBoss(4));
                Assert.Equal(20, BossesModel.getAwardValue(5));
                Assert.True(BossesModel.isLastMission(5));
                var bosses = new Bosses { bosses_won_count = 3 };
                // At 3 wins, with no prize got today, the limit of 1 is not reached; one prize got
                // reaches it.
                Assert.False(bosses.gotMaxBossesPrizeToday());
                bosses.prizes_got_today = 1;
                Assert.True(bosses.gotMaxBossesPrizeToday());
            }
            finally { Bosses.BOSSES_FIGHTS_COUNTS = counts; Bosses.BOSSES_CRYSTAL_PRIZES = crystals; Bosses.BOSSES_PRIZES_PER_DAY = per_day; }
        }
    }
}
