using System;

/// <summary>
/// Events of the viewer's daily quests.
/// </summary>
public static class ClientEventManagerDailyQuest
{
    public static Action onDailyQuestAllInfo;
    public static Action<DailyQuestInfo.DailyQuestId, short> onDailyQuestOneInfo;
    public static Action onDailyQuestHasEnoughProgressPoints;
    public static Action onDailyQuestAwardsGot;
}
