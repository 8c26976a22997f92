/*
 * Drives the main menu on the headless engine and checks building captions and lock labels,
 * down-menu signs and dialogs, workshop work slots, level unlocks, free arena battle timing, and
 * the parsing and lookup in WonYouList and InSearchInfo. The UI is driven through the helpers
 * imported from StartTests (find, text, tap, frames, log) and through EngineLoop.Send for mouse
 * events. Every test shares the global viewer in GlobalCache and Program.state, and they sit in
 * the xUnit "game" collection, so they do not run in parallel. Any test that changes the viewer's
 * level or the work duration sets it back in a finally block.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    /// <summary>
    /// The main menu on the viewer's data from the server stand-in's state file.
    /// </summary>
    [Collection("game")]
    public class MainMenuTests
    {
        /// <summary>
        /// Acts as a click on a scene object: the object at path gets a press and then a release,
        /// in the order a real click gives them.
        /// </summary>
        static void click(string path)
        {
            EngineLoop.Send(find(path), "OnMouseDown", false);
            EngineLoop.Send(find(path), "OnMouseUp", false);
        }

        /// <summary>
        /// act runs inside log, so the captured output must show the tooltip call with this message
        /// while the tooltip dialog appears. The second wait lets the tooltip close, so the next
        /// step starts with none open.
        /// </summary>
        static void tooltipShows(string message, Action act)
        {
            Assert.Contains("TipManager.AddTooltipMessage( " + message + " )", log(() => { act(); frames(() => find("Dlg/TooltipInfo 1") != null); }));
            frames(() => find("Dlg/TooltipInfo 1") == null);
        }

        [Fact]
        public void BuildingsShowTheirCaptionsAndGoWhereTheyGo()
        {
            Assert.Equal("Brigade", text("MainMenu/Captions/MainMenu_Brigade/Button/btn_name"));
            // level 12: the gate (33) and the bosses (20) are locked, the missions are not
            Assert.Equal("Available from level 33", text("MainMenu/Captions/MainMenu_Gate/Button/BtnFastMenuBlockItem(Clone)"));
            // No lock label on the missions building means it is usable at this level.
            Assert.Null(find("MainMenu/Captions/MainMenu_Missions/Button/BtnFastMenuBlockItem(Clone)"));
            // the workshop has a done work, the arena was won over and has players in search
            Assert.NotNull(find("MainMenu/Captions/MainMenu_Workshop/Button/Sign/Icon"));
            Assert.NotNull(find("MainMenu/Captions/MainMenu_Arena/Button/Sign/Icon"));
            // Besides the arena's sign, the arena model itself must agree that an enemy can be
            // shown.
            Assert.True(ArenaModel.canShowEnemyInArena1x1());

            // A locked building still takes the click and shows its lock text as a tooltip.
            tooltipShows("Available from level 33", () => click("MainMenu/Buildings/MainMenu_Gate"));
            // The Hall of Glory caption opens its dialog, which is closed again before the next
            // step.
            tap("MainMenu/Captions/MainMenu_Hall_of_Glory/Button");
            frames(() => find("Dlg/DlgHallOfGlory 1") != null);
            tap("Dlg/DlgHallOfGlory 1/btn_close");

            // two maps are open, so the missions building goes to the main map
            click("MainMenu/Buildings/MainMenu_Missions");
            // The main map replaces the main menu, so the menu's objects are gone.
            frames(() => find("MainMap") != null);
            Assert.Null(find("MainMenu"));
            // Forcing map 1 must make it the controller's current map.
            GoToMissionMap.forceGotoNewMap(1);
            Assert.Equal(1, Managers.mapOfMapsController().cur_map_id);
            // Switches back to the main menu scene so its captions exist again for the checks that
            // follow.
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU);
            Assert.NotNull(find("MainMenu/Captions/MainMenu_Brigade/Button"));
        }

        [Fact]
        public void DownMenuButtonsShowTheirSignsAndOpenWhatTheyOpen()
        {
            // a prize for a top waits in the post; the calendar's next award can be got
            Assert.NotNull(find("MainMenu/DownMenu/POST/Sign/Icon"));
            Assert.NotNull(find("MainMenu/DownMenu/CALENDAR/Sign/Icon"));
            // The daily quest button has no sign.
            Assert.Null(find("MainMenu/DownMenu/DAILY_QUEST/Sign/Icon"));
            // The chat button shows only a tooltip.
            tooltipShows("In development", () => tap("MainMenu/DownMenu/CHAT"));
            // the daily quests open once their info comes back
            tap("MainMenu/DownMenu/DAILY_QUEST");
            frames(() => find("Dlg/DlgDailyQuestInfo 1") != null);
            // The quest info must render as exactly these two lines, each ending in a newline.
            Assert.Equal("0: 2\n1: 0\n", text("Dlg/DlgDailyQuestInfo 1/txt_quests"));
            tap("Dlg/DlgDailyQuestInfo 1/btn_close");

            // a daily quest button made below level 12 waits for the level; destroyed, it waits no more
            GlobalCache.p_viewer.level.level = 9;
            // Level 9 is below the daily quests' level of 12; the finally block restores 12 even
            // if an assertion fails.
            try
            {
                // The copy is built while the level is too low, so its DownMenuBtnUI must
                // subscribe to onNewLevel to wait for the level.
                var copy = (GameObject)UnityEngine.Object.Instantiate(find("MainMenu/DownMenu/DAILY_QUEST"), find("MainMenu/DownMenu").transform);
                DownMenuBtnUI btn = copy.GetComponent<DownMenuBtnUI>();
                Assert.Contains(ClientEventManagerMain.onNewLevel.GetInvocationList(), h => h.Target == (object)btn);
                UnityEngine.Object.Destroy(copy);
                // Once the last handler is removed the event can be null, so a missing list counts
                // as no handlers.
                Assert.DoesNotContain(ClientEventManagerMain.onNewLevel?.GetInvocationList() ?? new Delegate[0], h => h.Target == (object)btn);
            }
            finally { GlobalCache.p_viewer.level.level = 12; }
        }

        [Fact]
        public void TheWorkshopAddsSpeedsUpAndGetsWorksAndOpensSlots()
        {
            const string slots = "MainMenu/Workshop/ContentSlots/";
            // Both taps run inside the tooltip check: choosing a stone kind the viewer has none of
            // and adding a work gives only the tooltip.
            tooltipShows("No stones of this kind", () => { tap("MainMenu/Workshop/Stones/Stone2"); tap("MainMenu/Workshop/AddWork/BtnAddWork"); });
            // Revert drops that selection before a real work is added.
            tap("MainMenu/Workshop/ButtonRevert");
            // The count before the add, which must fall by one (199) and return after the work is
            // taken (206).
            int stones = GlobalCache.p_viewer.stones_info.getStoneCount(StoneType.STONE_TYPE_0);
            tap("MainMenu/Workshop/Stones/Stone0");
            tap("MainMenu/Workshop/AddWork/BtnAddWork");
            // the slots show again once the work is added
            Func<string, string> running_slot = stone => Array.Find(find("MainMenu/Workshop/ContentSlots")?.GetComponentsInChildren<tk2dTextMesh>() ?? new tk2dTextMesh[0], t => t.text.StartsWith(stone + ": 0"))?.transform.parent.name;
            frames(() => running_slot("Stone 0") != null);
            Assert.Equal(stones - 1, GlobalCache.p_viewer.stones_info.getStoneCount(StoneType.STONE_TYPE_0));
            string path = slots + running_slot("Stone 0");
            Assert.Equal("Speed up", text(path + "/BtnAction/btn_name"));
            // Speed up finishes the work at once. The same button then says Get, and a second tap
            // frees the slot.
            tap(path + "/BtnAction");
            frames(() => text(path + "/TextState") == "Stone 0: done");
            tap(path + "/BtnAction");
            frames(() => text(path + "/TextState") == "Free");
            Assert.Equal(stones.ToString(), text("MainMenu/Workshop/Stones/Stone0"));

            // a work of 3 s counts down from the add, a second a second, and turns done by itself
            Program.state.viewer.works.seconds = 3;
            try
            {
                // Program.state.viewer.works.seconds was set to 3 just above, so this work runs
                // for 3 s instead of 120.
                tap("MainMenu/Workshop/Stones/Stone3");
                tap("MainMenu/Workshop/AddWork/BtnAddWork");
                frames(() => running_slot("Stone 3") != null);
                path = slots + running_slot("Stone 3");
                // Real time passes as well as game time, so the countdown has moved off its
                // starting 3 s whichever clock it reads.
                System.Threading.Thread.Sleep(1000);
                EngineLoop.Step(1f);
                Assert.NotEqual("Stone 3: 00 : 00 : 03", text(path + "/TextState"));
                // No tap is made: the work must turn done by itself.
                frames(() => text(path + "/TextState") == "Stone 3: done");
                Assert.Equal("Get", text(path + "/BtnAction/btn_name"));
            }
            finally { Program.state.viewer.works.seconds = 120; }

            // Picks the slot whose number equals the viewer's count of workshop slots; with 3
            // slots that is Slot3. Tapping its action must leave it Free.
            int open = GlobalCache.p_viewer.works.workshop_slots;
            tap(slots + "Slot" + open + "/BtnAction");
            frames(() => text(slots + "Slot" + open + "/TextState") == "Free");
        }
    
        [Fact]
        public void ALockedBuildingOpensOnceTheLevelIsReached()
        {
            // The gate needs level 33, so at the shared level 12 it is blocked.
            var gate = find("MainMenu/Captions/MainMenu_Gate").GetComponent<MainMenuBuildingCaptionUI>();
            Assert.True(gate.isBlockedItem);
            const string arena = "MainMenu/Captions/MainMenu_Arena/Button/";
            // level 9 at the start's init: the arena (10) is locked, so its sign is off over the reflected attacks
            GlobalCache.p_viewer.level.level = 9;
            try
            {
                // Re-runs the start-up initialisation at level 9, below the arena's level of 10.
                SkyViewEventManager.onGameWasInitFromStarter();
                frames(() => find(arena + "Sign/Icon") == null);
                Assert.Equal("Available from level 10", text(arena + "BtnFastMenuBlockItem(Clone)"));
                GlobalCache.p_viewer.level.level = 33;
                // Raising the level alone is not enough: the level event must fire before the gate
                // unblocks.
                ClientEventManagerMain.onViewerLevel();
                Assert.False(gate.isBlockedItem);
                click("MainMenu/Buildings/MainMenu_Gate");
                frames(() => find("Crusade") != null);
                // Back to the main menu, now at level 33, where the arena sign shows again.
                Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_CRUSADE);
                Assert.NotNull(find(arena + "Sign/Icon"));
            }
            finally { GlobalCache.p_viewer.level.level = 12; }
        }

        [Fact]
        public void FreeArenaBattlesComeBackInTheNextPeriodOrAfterADay()
        {
            // the last free battle up to 10 s ago, within this period
            DateTime period_start = MyTime.Now.Date.AddHours(MyTime.Now.Hour / 6 * 6);
            // The current six-hour period starts at hour Hour / 6 * 6, so 14:xx gives 12:00. At
            // 12:00:04 seconds is 4; the cap of 10 keeps the last battle inside this period.
            int seconds = (int)Math.Min(10, (MyTime.Now - period_start).TotalSeconds);
            // Every offset from MyTime.curTime is seconds times 10. A count of 5 means the free
            // battles are used up.
            var info = new ArenaOfflineFreeInfo { arena_offline_free_cnt = 5, arena_offline_free_time = MyTime.curTime - (ulong)seconds * 10 };
            Assert.True(info.noFreeChances());
            // About 300 s minus the time since the last battle, with one second of slack on each
            // side.
            Assert.InRange(info.secondsToFreeArenaOffline(), 299f - seconds, 301f - seconds);
            Assert.Contains(info.nextFreeHourTime(), new byte[] { 6, 12, 18 });
            // the last free battle in the period before this one: 05:00 today, or 23:00 yesterday before 06:00
            DateTime now = MyTime.Now;
            // At 03:00 this gives 23:00 yesterday; at 14:00 it gives 05:00 today. Either way the
            // time lies in the previous period, so the count resets to 5 free chances.
            DateTime last = now.Hour >= 6 ? now.Date.AddHours(5) : now.Date.AddHours(-1);
            info.arena_offline_free_time = MyTime.curTime - (ulong)((now - last).TotalSeconds * 10);
            Assert.Equal(5, info.freeChances());
            // the last free battle yesterday, a second later in the day than now: under 24 hours, in the same hour
            info.arena_offline_free_cnt = 5;
            // 24 h minus 1 s ago lands yesterday, one second later in the day than now, and still
            // gives 5 free chances.
            info.arena_offline_free_time = MyTime.curTime - (24 * 3600 - 1) * 10;
            Assert.Equal(5, info.freeChances());
            info.arena_offline_free_cnt = 5;
            // Exactly 24 h ago must make a free battle available.
            info.arena_offline_free_time = MyTime.curTime - 24 * 3600 * 10;
            Assert.True(info.isFreeAvailable());
        }

        [Fact]
        public void WonYouListReadsAllEntriesAndSearchRatingsFindTheNearest()
        {
            // The buffer holds a leading byte 2, then eight entries of a uid (1 to 8) and a zero,
            // then a byte 3 that is read as the reflected attack reward.
            var bytes = new ByteArray();
            bytes.writeByte(2);
            for (int i = 0; i < 8; i++)
            {
                bytes.writeUnsignedLong((ulong)i + 1);
                bytes.writeUnsignedLong(0);
            }
            bytes.writeByte(3);
            var list = new WonYouList();
            list.fromBytes(new MyBinaryReader(bytes.memoryStream().ToArray()));
            // Index 7 holding uid 8 shows that all eight entries were read.
            Assert.Equal(8UL, list.wyo[7].uid.uid);
            Assert.Equal(3, list.reflectedAttackReward);
            list.clearWonYouList();
            // Clearing the list counts as a change, and resetting the reflected attacks clears
            // that flag.
            Assert.True(list.checkArenaOfflineChanged());
            list.resetReflectedAttacks();
            Assert.False(list.checkArenaOfflineChanged());

            var search = new InSearchInfo();
            // Bit n of word w stands for w * 64 + n, so these set 63 and 130.
            search.bits[0] = 1UL << 63;
            search.bits[2] = 1UL << 2;
            Assert.Equal(63, search.nearestBelow(64));
            // Both searches are strict: 63 has nothing set below it, and above 63 the next set bit
            // is 130.
            Assert.Equal(-1, search.nearestBelow(63));
            Assert.Equal(130, search.nearestAbove(63));
            Assert.Equal(130, search.nearestBelow(200));
        }
    }
}
