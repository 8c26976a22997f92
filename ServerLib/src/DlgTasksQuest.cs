/*
 * Two-tab dialog for daily and weekly tasks; each tab has its own content, reset timer and tab
 * sign icon. The timers are set once in Awake from the viewer's reset times. Tab changes from the
 * toggle group and task, award and user-award events all refill the selected tab's content. Each
 * refill also clears that tab's sign and sets the other tab's sign by whether it has done tasks.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgTasksQuest : DlgBase {
    tk2dUIToggleButtonGroup tb_group;
    SubTitle sub_title;
    TasksContent tasks_content_daily;
    TasksContent tasks_content_weekly;
    TimerQuestUI timer_daily;
    TimerQuestUI timer_weekly;
    SignIconUI sign_icon_daily;
    SignIconUI sign_icon_weekly;

    bool is_change_tabs = false;
    protected override void Awake() {
        tb_group = GetComponentInChildren<tk2dUIToggleButtonGroup>();
        sub_title = GetComponentInChildren<SubTitle>();
        sub_title.sendMessageTarget = gameObject;
        tasks_content_daily = transform.Find("ContentDlg/TasksContent0").GetComponent<TasksContent>();
        tasks_content_weekly = transform.Find("ContentDlg/TasksContent1").GetComponent<TasksContent>();
        timer_daily = sub_title.transform.parent.Find("Timer0").GetComponent<TimerQuestUI>();
        timer_weekly = sub_title.transform.parent.Find("Timer1").GetComponent<TimerQuestUI>();
        sign_icon_daily = transform.Find("ContentDlg/ContentTabs/TabsGroup/Tablit0").GetComponentInChildren<SignIconUI>();
        sign_icon_weekly = transform.Find("ContentDlg/ContentTabs/TabsGroup/Tablit1").GetComponentInChildren<SignIconUI>();

        timer_daily.initTimer(true, GlobalCache.p_viewer.awards_info.timeToResetOfDailyTasks);
        timer_weekly.initTimer(false, GlobalCache.p_viewer.awards_info.timeToResetofWeeklyTasks);

        base.Awake();
    }

    /// <summary>
    /// The first tab-change notification only sets the flag and is otherwise ignored; every later
    /// one refills the tab with the selected index.
    /// </summary>
    public void onChange(int selected_id) {
        if (!is_change_tabs) {
            is_change_tabs = true;
            return;
        }
        init(selected_id);
    }

    public void changeTabs(int select_tab) {
        // Sets the toggle index and also refills directly, so the content is filled whether or not
        // onChange passes the change through.
        tb_group.SelectedIndex = select_tab;
        init(select_tab);
    }
    
    void OnEnable() {
        ClientEventManagerAwards.onTaskDone += onTaskDone;
        ClientEventManagerAwards.onAwardsGot += onAwardsGot;
        ClientEventManagerAwards.onUserAwards += onUserAwards;
    }

    void OnDisable() {
        ClientEventManagerAwards.onTaskDone -= onTaskDone;
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
        ClientEventManagerAwards.onUserAwards -= onUserAwards;
    }

    void onTaskDone(AwardId award_id, byte new_award_level) {
        init(tb_group.SelectedIndex);
    }

    void onAwardsGot(AwardId award_id, byte award_level, int unit_user_id) {
        init(tb_group.SelectedIndex);
    }

    void onUserAwards() {
        init(tb_group.SelectedIndex);
    }

    /// <summary>
    /// Only index 0 (daily) and index 1 (weekly) do anything; any other value leaves the view as it
    /// is.
    /// </summary>
    void init(int select_tab) {
        if (select_tab == 0) {
            tasks_content_daily.init(GlobalCache.p_viewer.awards_info.doneDailyTasks(), GlobalCache.p_viewer.awards_info.todoDailyTasks());
            sign_icon_daily.initSignIcon(false);
            sign_icon_weekly.initSignIcon(GlobalCache.p_viewer.awards_info.hasDoneWeeklyTasks());
        }
        else if (select_tab == 1) {
            tasks_content_weekly.init(GlobalCache.p_viewer.awards_info.doneWeeklyTasks(), GlobalCache.p_viewer.awards_info.todoWeeklyTasks());
            sign_icon_weekly.initSignIcon(false);
            sign_icon_daily.initSignIcon(GlobalCache.p_viewer.awards_info.hasDoneDailyTasks());
        }
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_TASKS_QUEST_TITLE);
        // Tab names are passed in tab order, index 0 first, matching the indexes that init uses.
        List<string> words = new List<string>();
        words.Add(DialogsS.DLG_TASKS_QUEST_TAB_0);
        words.Add(DialogsS.DLG_TASKS_QUEST_TAB_1);
        sub_title.renameTabs(words);
    }
}
