using UnityEngine;

/// <summary>
/// The help hints the player asked for: the current help task.
/// </summary>
public class HelpManager : SingletonMonoBehaviour<HelpManager>
{
    public enum HelpTask { HELP_TASK_NONE, HELP_TASK_PUT_ON_RUNES }

    public static bool isHelpMode;
    private HelpTask help_task = HelpTask.HELP_TASK_NONE;

    public bool isHelpTask(HelpTask task) { return help_task == task; }

    public void setHelpTask(HelpTask task)
    {
        help_task = task;
        isHelpMode = task != HelpTask.HELP_TASK_NONE;
    }
}
