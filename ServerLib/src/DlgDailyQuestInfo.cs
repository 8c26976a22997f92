/// <summary>
/// The daily quests: each quest with its count, and whether the prize can be got.
/// </summary>
public class DlgDailyQuestInfo : DlgBase
{
    public tk2dTextMesh txt_quests;

    public void init()
    {
        string text = "";
        foreach (DailyQuestInfo quest in DailyQuestModel.daily_quests)
            text += string.Format("{0}: {1}\n", quest.daily_quest_id, quest.cnt);
        txt_quests.text = text;
        setSubtitle(DailyQuestModel.canGetDailyQuestPrize() ? BaseS.DAILY_QUEST_PRIZE : "");
    }

    protected override void onChangeLanguage()
    {
        setTitle(BaseS.DAILY_QUEST);
    }
}
