using UnityEngine;

/// <summary>
/// An award of a task: its kind and count; once got, its resources fly to the viewer.
/// </summary>
public class AwardItemUI : MonoBehaviour
{
    TaskAwardBase award;

    public void initAwardItem(TaskAwardBase award)
    {
        this.award = award;
        GetComponent<AwardBaseUI>().initAward(award);
    }

    /// <summary>
    /// Returns how long the flight takes; there is nothing to draw it on, so it is a log line.
    /// </summary>
    public float tweenResources(int unit_user_id, float delay)
    {
        Dbg.logFormat("AwardItemUI.tweenResources( {0} x{1}, unit_user_id {2} )", award.task_award_type, award.count, unit_user_id);
        return delay;
    }
}
