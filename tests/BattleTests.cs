using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    /// <summary>
    /// Battles (issue 10): a mission's prepare dialog, its battle on the battle server stand-in and
    /// its result, and raids.
    /// </summary>
    [Collection("game")]
    public class BattleGameTests
    {
        public BattleGameTests(GameFixture game) { }

        static void toMissions()
        {
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMAP);
            EngineLoop.Step(1f / 30f);
        }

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
            Assert.Equal("Energy 5", text(dlg + "ContentDlg/ContentTeams/ContentTeam0/Ava0/TextEnergy"));
            // the brigade's power, whatever the hero screen's tests raised
            Assert.Equal(GlobalCache.p_viewer.units.Where(u => u.inBrigade).Aggregate(0UL, (sum, u) => sum + u.totalPower).ToString(), text(dlg + "ContentDlg/ContentTeams/ContentTeam0/PowerTeam/TextValue"));
            Assert.True(find(dlg + "btn_ok").GetComponent<ButtonScript>().IsInteractive);
            back();
        }

        [Fact]
        public void BattleSendsHitsAndEndsWithResult()
        {
            toMissions();
            find("Missions/Mission1_2").GetComponent<MissionScript>().onColliderClick();
            frames(() => find("Dlg/DlgPrepareBattle 1") != null);
            tap("Dlg/DlgPrepareBattle 1/btn_ok");
            frames(() => find("Battle/Units/Unit1/TextState") != null && text("Battle/State/tmStateSub").StartsWith("Round"));
            frames(() => text("Battle/State/tmStateMain") == "Manual battle");
            Assert.Contains("ServerBattle.makeHit( target_idx 1 )", log(() => tap("Battle/Units/Unit1")));
            frames(() => text("Battle/State/tmStateSub") == "Round 2/40");
            tap("Battle/BtnFastBattle");
            frames(() => text("Battle/State/tmStateMain") == "Autobattle");
            tap("Battle/BtnMenuBattle");
            tap("Dlg/DlgBattleMenu 1/btn_fast_battle");
            frames(() => find("Dlg/DlgVictoryMission 1") != null);
            Assert.Equal("Victory", text("Dlg/DlgVictoryMission 1/txt_title"));
            Assert.Equal("200", text("Dlg/DlgVictoryMission 1/ContentDlg/ContentMoney/TextValue"));
            frames(() => text("Battle/Stats/tm_damage_made") == "1");
            tap("Dlg/DlgVictoryMission 1/btn_ok");
            frames(() => Managers.scnManager().cur_location == SceneLocationId.LOC_MISSIONS);
            back();
        }

        [Fact]
        public void RaidListsEachRaidsAwards()
        {
            // more than one raid at a time takes VIP 2
            byte vip_level = GlobalCache.p_viewer.vip_info.vip_level;
            GlobalCache.p_viewer.vip_info.vip_level = 2;
            toMissions();
            tap("Missions/Mission1_1/Raid");
            frames(() => find("Dlg/DlgPrepareRaidBattle 1") != null);
            tap("Dlg/DlgPrepareRaidBattle 1/ContentDlg/CountContent/CountSelector/BtnAddRaidsCount");
            Assert.Equal("02", text("Dlg/DlgPrepareRaidBattle 1/ContentDlg/CountContent/CountSelector/TextRaidsCount"));
            tap("Dlg/DlgPrepareRaidBattle 1/btn_ok");
            frames(() => find("Dlg/DlgVictoryRaidMission 1") != null);
            var titles = Object.FindObjectsOfType(typeof(RaidBattleAwardsBlockUI)).Cast<RaidBattleAwardsBlockUI>().Select(b => b.transform.Find("ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>().text);
            Assert.Equal(new[] { "Raid 1", "Raid 2" }, titles.OrderBy(t => t));
            back();
            GlobalCache.p_viewer.vip_info.vip_level = vip_level;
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
            b.writeInt(500); b.writeInt(100); b.writeInt(250); b.writeInt(0); b.writeByte(0x05); b.writeByte(2); b.writeByte(7);
            b.writeInt(0); b.writeInt(40); b.writeByte(0x02); b.writeByte(0); b.writeByte(0);
            var r = new MyBinaryReader(b.memoryStream().ToArray());
            var state = new UnitBattleState();
            state.readMaxHealthMana(r); state.fromBytes(r);
            Assert.True(state.wasMiss && state.wasPoison && !state.wasImmuneHit);
            state.fromBytes(r);
            Assert.Equal(500, state.max_health);
            Assert.False(state.isAlive);
            Assert.True(state.wasImmuneHit && !state.wasMiss);
        }

        [Fact]
        public void AutobattleLineStaysUntilSwitchedOff()
        {
            BattleModel.viewer_team_idx = TeamIdx.TEAM_IDX_FIRST;
            var go = new GameObject("PanelStateTest");
            go.SetActive(false);
            var panel = go.AddComponent<BattlePanelUIState>();
            tk2dTextMesh main = go.transform.Find("tmStateMain").GetComponent<tk2dTextMesh>();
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
            Bosses.BOSSES_FIGHTS_COUNTS = new byte[] { 3, 5 }; Bosses.BOSSES_CRYSTAL_PRIZES = new[] { 10, 20 }; Bosses.BOSSES_PRIZES_PER_DAY = 1;
            try
            {
                Assert.False(BossesModel.isPrizeBoss(4));
                Assert.Equal(20, BossesModel.getAwardValue(5));
                Assert.True(BossesModel.isLastMission(5));
                var bosses = new Bosses { bosses_won_count = 3 };
                Assert.False(bosses.gotMaxBossesPrizeToday());
                bosses.prizes_got_today = 1;
                Assert.True(bosses.gotMaxBossesPrizeToday());
            }
            finally { Bosses.BOSSES_FIGHTS_COUNTS = counts; Bosses.BOSSES_CRYSTAL_PRIZES = crystals; Bosses.BOSSES_PRIZES_PER_DAY = per_day; }
        }
    }
}
