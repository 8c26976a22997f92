/*
 * Keeps the viewer's daily quests as a list that holds at most one entry per quest id. A full
 * update clears the list and rebuilds it through updateOne, while a single-quest update goes
 * straight through updateOne.
 */
using System.Collections.Generic;

/// <summary>
/// The viewer's daily quests (DAILY_QUEST_ALL_INFO, DAILY_QUEST_ONE_INFO) and whether their prize
/// can be got.
/// </summary>
public static class DailyQuestModel
{
    public static List<DailyQuestInfo> daily_quests = new List<DailyQuestInfo>();
    public static bool has_enough_progress_points;

    public static void dailyQuestInfoRequest()
    {
        Send.call_nodata(CommandFromClient.DAILY_QUEST_INFO_REQUEST);
    }

    public static bool canGetDailyQuestPrize()
    {
        return has_enough_progress_points;
    }

    public static void fromBytes(MyBinaryReader bytes)
    {
        daily_quests.Clear();
        byte cnt = bytes.ReadByte();
        for (byte i = 0; i < cnt; ++i)
            updateOne(bytes);
        // The progress flag comes after all the quests in the stream, so it is read only once
        // every quest has been parsed.
        has_enough_progress_points = bytes.ReadBoolean();
    }

    public static DailyQuestInfo updateOne(MyBinaryReader bytes)
    {
        DailyQuestInfo info = new DailyQuestInfo();
        info.fromBytes(bytes);
        // An older entry with the same id is dropped first, and the new one goes to the end of the
        // list, so an update can reorder quests.
        daily_quests.RemoveAll(q => q.daily_quest_id == info.daily_quest_id);
        daily_quests.Add(info);
        return info;
    }
}
