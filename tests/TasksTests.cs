/*
 * Tests of the tasks, quests and awards features. The first class drives the game's UI through the
 * shared fixture's helpers: it finds objects by path strings, taps them, waits on conditions with
 * frames, and checks the text shown, the messages in the log returned by log, and the viewer's
 * money and award levels in GlobalCache.p_viewer. Because these tests change that shared viewer,
 * they check money as a difference from the value read at their start. The second class checks the
 * award rules directly on fresh AwardsInfo and SixAwardsHolder objects, with no shared state.
 */
using System;
using UnityEngine;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    /// <summary>
    /// New awards, the tasks and quests, a task's awards and the task missions, on
    /// the server stand-in's tasks data. Each test gets its own award or mission.
    /// </summary>
    [Collection("game")]
    public class TasksGameTests
    {
        /// <summary>
        /// The fixture parameter ties the class to the collection's shared game. Nothing is stored,
        /// and the collection attribute keeps these tests from running in parallel.
        /// </summary>
        public TasksGameTests(GameFixture game) { }

        // The list item of a task, found by its name.
        static string item(string content, string name)
        {
            // Only the direct children of the content object are searched.
            Transform t = find(content).transform;
            // Inactive children are skipped, so hidden items whose Name text still matches are not
            // returned. The name must match the Name text mesh exactly.
            for (int i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeSelf && t.GetChild(i).Find("Name").GetComponent<tk2dTextMesh>().text == name)
                    return content + "/" + t.GetChild(i).name;
            // A null result joined with "/Progress" gives the path "/Progress", so a missing item
            // shows up later as a failed lookup rather than here.
            return null;
        }

        [Fact]
        public void NewAwardsListThoseThatCanBeGotAndGettingOneFollowsTheReply()
        {
            // The balance is read first so the check below only needs the gain.
            long crystals = GlobalCache.p_viewer.money.crystals;
            // Only the done levels of AI_GOLD_SPENT are passed in, so the dialog lists just that
            // award.
            Managers.dlgManager().addDlgNewAwards(AwardsModel.doneAwards().FindAll(a => a.award_id == AwardId.AI_GOLD_SPENT));
            string awards = "Dlg/DlgNewAwards 1/ContentDlg/Awards";
            Assert.Equal("Done: tap for the awards", text(item(awards, "AI_GOLD_SPENT level 1") + "/Progress"));
            // The wait holds until both the dialog is gone and the got level reads 1, so the
            // asserts below see the applied reply.
            string server_log = log(() => { tap("Dlg/DlgNewAwards 1/btn_ok"); frames(() => find("Dlg/DlgNewAwards 1") == null && GlobalCache.p_viewer.awards_info.awardLevelGot(AwardId.AI_GOLD_SPENT) == 1); });
            Assert.Contains("recv GET_AWARDS (14) 3 bytes: 01 02 01", server_log);
            Assert.Equal(1, GlobalCache.p_viewer.awards_info.awardLevelGot(AwardId.AI_GOLD_SPENT));
            // Level 1 of this award adds 3 crystals.
            Assert.Equal(crystals + 3, GlobalCache.p_viewer.money.crystals);
            // Once its level is got, the award is no longer listed as done.
            Assert.DoesNotContain(AwardsModel.doneAwards(), a => a.award_id == AwardId.AI_GOLD_SPENT);
        }

        [Fact]
        public void TasksListDoneAndToDoAndQuestsSwitchTabsWithResetTimes()
        {
            tap("MainMenu/Tasks");
            // Progress reads as current count over the level's target.
            Assert.Equal("3/5", text(item("Dlg/DlgTasks 1/ContentDlg/TasksContent", "AI_MISSIONS_COUNT level 2") + "/Progress"));
            tap("Dlg/DlgTasks 1/btn_close");

            tap("MainMenu/Quests");
            string dlg = "Dlg/DlgTasksQuest 1/ContentDlg/", tabs = dlg + "ContentTabs/TabsGroup/";
            // Content0 and Timer0 belong to the daily tab, Content1 and Timer1 to the weekly tab.
            Assert.Equal("Done: tap for the awards", text(item(dlg + "TasksContent0", "AI_WINS_ADAY level 1") + "/Progress"));
            Assert.Equal("2/3", text(item(dlg + "TasksContent0", "AI_SKILL_USE_ADAY level 1") + "/Progress"));
            Assert.StartsWith("New daily tasks in ", text(dlg + "ContentTabs/Timer0"));
            Assert.StartsWith("New weekly tasks in ", text(dlg + "ContentTabs/Timer1"));
            tap(tabs + "Tablit1");
            Assert.Equal("0/2", text(item(dlg + "TasksContent1", "AI_SKILL_LVL_UP_AWEEK level 1") + "/Progress"));
            // the daily tab, not shown, has a done task
            Assert.NotNull(find(tabs + "Tablit0/Sign/Icon"));
            tap(tabs + "Tablit0");
            // Showing the daily tab removes its done-task sign.
            Assert.Null(find(tabs + "Tablit0/Sign/Icon"));
            tap("Dlg/DlgTasksQuest 1/btn_close");
        }

        [Fact]
        public void TaskAwardsShowATasksAwardsAndGetThem()
        {
            long gold = GlobalCache.p_viewer.money.gold;
            tap("MainMenu/Tasks");
            string content = "Dlg/DlgTasks 1/ContentDlg/TasksContent", dlg = "Dlg/DlgTaskAwards 1/";
            // Tapping a task's list item opens its awards dialog.
            tap(item(content, "AI_WINS_COUNT level 2"));
            Assert.Equal("TAT_GOLD x200", text(dlg + "ContentDlg/PosAward0/TextValue"));
            Assert.Equal("TAT_CRYSTAL x5", text(dlg + "ContentDlg/PosAward1/TextValue"));
            // This level has exactly two awards, so no third position exists.
            Assert.Null(find(dlg + "ContentDlg/PosAward2"));
            string server_log = log(() => { tap(dlg + "btn_ok"); frames(() => find("Dlg/DlgTaskAwards 1") == null); });
            Assert.Contains("recv GET_AWARDS (14) 3 bytes: 01 07 02", server_log);
            Assert.Equal(gold + 200, GlobalCache.p_viewer.money.gold);
            // With level 2 got, the same item now shows level 3, keeping the count of 12 against a
            // target of 20.
            Assert.Equal("12/20", text(item(content, "AI_WINS_COUNT level 3") + "/Progress"));
            tap("Dlg/DlgTasks 1/btn_close");
        }

        [Fact]
        public void TaskMissionOpensWhenAllowedAndGetsItsAward()
        {
            // One engine step after the scene change lets the missions scene build before the tap.
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMAP);
            EngineLoop.Step(1f / 30f);
            string dlg = "Dlg/DlgTaskMission 1/";
            // the viewer has the runes: the task is opened at once, and its award can be taken
            string server_log = log(() => { tap("Missions/Mission1_3"); frames(() => text(dlg + "ContentDlg/StateTaskTM") == "Task done: take the awards"); });
            Assert.Contains("recv OPEN_TASK_MISSION (52) 2 bytes: 00 02", server_log);
            Assert.Equal("^1x2^0", text(dlg + "ContentDlg/ContentDesc/ContentFoundRune/HasRuneCount"));
            tap(dlg + "bs_get_prises");
            // The award dialog opens only after the reply, so it is waited for.
            frames(() => find("Dlg/DlgAwardTaskMission 1") != null);
            Assert.Equal("TAT_GOLD x300, TAT_CRYSTAL x10", text("Dlg/DlgAwardTaskMission 1/txt_subtitle"));
            tap("Dlg/DlgAwardTaskMission 1/btn_ok");

            // without the runes: the task is taken, and its award is not asked for
            tap("Missions/Mission1_4");
            Assert.Equal("Take the task", text(dlg + "ContentDlg/StateTaskTM"));
            Assert.Equal("^7x0^0", text(dlg + "ContentDlg/ContentDesc/ContentFoundRune/HasRuneCount"));
            tap(dlg + "btn_ok");
            // Taking the task changes the state text once the reply arrives.
            frames(() => text(dlg + "ContentDlg/StateTaskTM") == "Find the runes the task needs");
            // The call must return false and put no award request in the log.
            Assert.DoesNotContain("GET_TASK_MISSION_AWARD", log(() => Assert.False(MissionModel.getTaskMissionAward(new MissionId(0, 3)))));
            tap(dlg + "btn_cancel");
            // The test returns to the main menu, where the other tests start, and waits for the
            // tooltip to close.
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU);
            frames(() => find("Dlg/TooltipInfo 1") == null);
        }
    }

    /// <summary>
    /// The award rules: levels packed in the holders, the orders' done and to-do tasks, the resets.
    /// </summary>
    public class TasksRuleTests
    {
        [Fact]
        public void HoldersKeepEachAwardsLevelInItsOwnField()
        {
            var h = new SixAwardsHolder();
            // Setting 31, then 2, on the same award must read 2, so a new level replaces the old
            // one.
            h.setTaskDone(AwardId.AI_BATTLES_WO_LOSTS, 31);
            h.setTaskDone(AwardId.AI_MISSIONS_COUNT, 1);
            h.setAwardsGot(AwardId.AI_BATTLES_WO_LOSTS, 4);
            h.setTaskDone(AwardId.AI_BATTLES_WO_LOSTS, 2);
            Assert.Equal(2, h.awardLevelDone(AwardId.AI_BATTLES_WO_LOSTS));
            Assert.Equal(1, h.awardLevelDone(AwardId.AI_MISSIONS_COUNT));
            // An award that was never set reads 0.
            Assert.Equal(0, h.awardLevelDone(AwardId.AI_WINS_ONEND));
            Assert.Equal(4, h.awardLevelGot(AwardId.AI_BATTLES_WO_LOSTS));
            // The done and got levels are kept apart, so setting done leaves got at 0.
            Assert.Equal(0, h.awardLevelGot(AwardId.AI_MISSIONS_COUNT));
        }

        [Fact]
        public void OrdersFollowTheLevelsDoneAndGot()
        {
            var a = new AwardsInfo();
            a.initTasksOrder();
            a.setTaskDone(AwardId.AI_MAX_ITEM_LEVEL, 3);
            a.setTaskDone(AwardId.AI_ENERGY_SPENT_ADAY, 1);
            var all = a.allDoneTasks();
            int daily = all.FindIndex(t => t.award_id == AwardId.AI_ENERGY_SPENT_ADAY), simple = all.FindIndex(t => t.award_id == AwardId.AI_MAX_ITEM_LEVEL);
            // The daily task must come before the simple task in the list of all done tasks.
            Assert.InRange(daily, 0, simple - 1);
            // With done level 3 and nothing got, the smallest done level not yet got is 1.
            Assert.Equal(1, all[simple].smallestDoneLevelButNotGot());
            Assert.True(a.hasDoneDailyTasks());

            a.setAwardsGot(AwardId.AI_MAX_ITEM_LEVEL, 3);
            Assert.DoesNotContain(a.doneSimpleTasks(), t => t.award_id == AwardId.AI_MAX_ITEM_LEVEL);
            // After levels 1 to 3 are got, the task moves to the to-do list at level 4.
            Assert.Equal(4, a.todoSimpleTasks().Find(t => t.award_id == AwardId.AI_MAX_ITEM_LEVEL).smallestDoneLevelButNotGot());
            a.setAwardsGot(AwardId.AI_MAX_ITEM_LEVEL, 16);
            // With 16 levels got, the task leaves the to-do list too.
            Assert.DoesNotContain(a.todoSimpleTasks(), t => t.award_id == AwardId.AI_MAX_ITEM_LEVEL);
        }

        [Fact]
        public void DailyTasksResetAtMidnightAndWeeklyOnesOnMonday()
        {
            var a = new AwardsInfo();
            TimeSpan daily = a.timeToResetOfDailyTasks(), weekly = a.timeToResetofWeeklyTasks();
            // Adding 30 seconds moves past the reset instant, so the dates checked fall inside the
            // new day and the new week.
            DateTime day = (MyTime.Now + daily).AddSeconds(30), week = (MyTime.Now + weekly).AddSeconds(30);
            Assert.Equal(MyTime.Now.Date.AddDays(1), day.Date);
            Assert.Equal(DayOfWeek.Monday, week.DayOfWeek);
            // The weekly reset falls at the very start of Monday.
            Assert.True(week.TimeOfDay < TimeSpan.FromMinutes(1));
            // The weekly wait is never shorter than the daily one and at most seven days. The one
            // second of slack covers the two reads of MyTime.Now.
            Assert.InRange(weekly, daily - TimeSpan.FromSeconds(1), TimeSpan.FromDays(7));
        }
    }
}
