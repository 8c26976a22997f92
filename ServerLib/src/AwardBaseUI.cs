using UnityEngine;

/// <summary>
/// An award in a list: its kind and count.
/// </summary>
public class AwardBaseUI : MonoBehaviour
{
    public void initAward(TaskAwardBase award, float delay = 0f)
    {
        transform.Find("TextValue").GetComponent<tk2dTextMesh>().text = string.Format(DialogsS.AWARD_VALUE, award.task_award_type, award.count);
    }
}
