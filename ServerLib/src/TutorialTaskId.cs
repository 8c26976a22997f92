/// <summary>
/// The tutorial's step, a byte of TUTORIAL_TASK.
/// </summary>
public enum TutorialTaskId : byte
{
    TASK_NONE,
    TASK_PUT_ON_RUNE,
    TASK_SKILL_UP,
}
