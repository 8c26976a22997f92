using System;
using UnityEngine;

/// <summary>
/// The time left until the daily or weekly tasks start again.
/// </summary>
public class TimerQuestUI : MonoBehaviour
{
    bool is_daily;
    Func<TimeSpan> time_left;

    public void initTimer(bool is_daily, Func<TimeSpan> time_left)
    {
        this.is_daily = is_daily;
        this.time_left = time_left;
    }

    void Update()
    {
        if (time_left != null)
            GetComponent<tk2dTextMesh>().text = string.Format(is_daily ? DialogsS.TIMER_QUEST_DAILY : DialogsS.TIMER_QUEST_WEEKLY, time_left());
    }
}
