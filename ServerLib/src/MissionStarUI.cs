using UnityEngine;

/// <summary>
/// A mission's stars.
/// </summary>
public class MissionStarUI : MonoBehaviour
{
    public void setStars(byte stars, bool immediately)
    {
        transform.Find("TextStars").GetComponent<tk2dTextMesh>().text = string.Format(DialogsS.MISSION_STARS, stars);
    }

    /// <summary>
    /// The star just got flies in after the delay.
    /// </summary>
    public void tweenResources(byte stars, float delay)
    {
        StartCoroutine(TweenUI.waitAndDo(delay, () => setStars((byte)(stars + 1), false)));
    }
}
