using UnityEngine;

/// <summary>
/// A task in a list: its name and level, and its progress or, once done, a tap that shows its awards.
/// </summary>
public class TaskItemUI : MonoBehaviour
{
    AwardId award_id;
    byte level;

    void Awake()
    {
        gameObject.AddComponent<ButtonScript>().action_click += onClick;
    }

    public void init(AwardId award_id, byte level)
    {
        this.award_id = award_id;
        this.level = level;
        AwardStaticInfo asi = AwardsModel.getAwardStaticInfo(award_id, level);
        transform.Find("Name").GetComponent<tk2dTextMesh>().text = string.Format(DialogsS.TASK_ITEM_NAME, award_id, level);
        transform.Find("Progress").GetComponent<tk2dTextMesh>().text = AwardsModel.canGetAward(award_id, level) ? DialogsS.TASK_ITEM_DONE
            : string.Format(DialogsS.TASK_ITEM_PROGRESS, GlobalCache.p_viewer.awards_info.getTaskCurValue(award_id), asi == null ? 0 : asi.need_value);
    }

    void onClick()
    {
        if (AwardsModel.canGetAward(award_id, level))
            Managers.dlgManager().addDlgTaskAwards(award_id, level, AwardsModel.getAwardStaticInfo(award_id, level));
    }
}
