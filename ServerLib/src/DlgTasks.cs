/*
 * Shows the viewer's done and to-do simple tasks, and rebuilds that list whenever a task is done
 * or an award is got while the dialog is enabled.
 */
using UnityEngine;

public class DlgTasks : DlgBase {
    TasksContent tasks_content;

    protected override void Awake() {
        tasks_content = GetComponentInChildren<TasksContent>();
        base.Awake();
    }

    public void init() {
        tasks_content.init(GlobalCache.p_viewer.awards_info.doneSimpleTasks(), GlobalCache.p_viewer.awards_info.todoSimpleTasks());
    }

    void OnEnable() {
        ClientEventManagerAwards.onTaskDone += onTaskDone;
        ClientEventManagerAwards.onAwardsGot += onAwardsGot;
    }

    void OnDisable() {
        ClientEventManagerAwards.onTaskDone -= onTaskDone;
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
    }

    /// <summary>
    /// The event arguments are ignored; any change triggers a full rebuild from the cached viewer
    /// data.
    /// </summary>
    void onTaskDone(AwardId award_id, byte new_award_level) {
        init();
    }

    void onAwardsGot(AwardId award_id, byte award_level, int unit_user_id) {
        init();
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_TASKS_TITLE);
    }
}
