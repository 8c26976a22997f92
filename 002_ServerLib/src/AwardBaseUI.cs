using UnityEngine;

/// <summary>
/// One award shown: its icon and count (the icon is art, missing headless).
/// </summary>
public class AwardBaseUI : MonoBehaviour
{
    public void initAward(TaskAwardBase award, float delay = 0f)
    {
        GetComponentInChildren<tk2dTextMesh>().text = award.count.ToString();
    }
}
