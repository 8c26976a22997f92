/// <summary>
/// Makes the awards that award items show.
/// </summary>
public static class AwardBaseUIFactory
{
    public static TaskAwardBase getTaskAwardGold(int gold)
    {
        return new TaskAwardBase { task_award_type = TaskAwardType.TAT_GOLD, count = gold };
    }

    public static TaskAwardBase getTaskAwardCrystal(int crystals)
    {
        return new TaskAwardBase { task_award_type = TaskAwardType.TAT_CRYSTAL, count = crystals };
    }
}
