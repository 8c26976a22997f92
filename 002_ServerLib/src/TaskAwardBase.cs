/// <summary>
/// One award: its kind and how many (gold, crystals, ...).
/// </summary>
public class TaskAwardBase
{
    public TaskAwardType task_award_type;
    public int count;
}
