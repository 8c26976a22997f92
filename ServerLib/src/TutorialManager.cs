using UnityEngine;

/// <summary>
/// The tutorial's step from the server (TUTORIAL_TASK); a step done is sent back (CHANGE_TUTORIAL_TASK).
/// </summary>
public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
{
    public TutorialTaskId tutorial_task = TutorialTaskId.TASK_NONE;

    public bool playTutorial { get { return tutorial_task != TutorialTaskId.TASK_NONE; } }

    /// <summary>
    /// The step is done: the server is told, and names the next step.
    /// </summary>
    public void blockTutorialPanel()
    {
        Dbg.logFormat("TutorialManager.blockTutorialPanel()   task {0} done", tutorial_task);
        ByteArray bytes = new ByteArray();
        bytes.writeByte((byte)tutorial_task);
        Send.call(CommandFromClient.CHANGE_TUTORIAL_TASK, bytes);
    }
}
