using UnityEngine;

/// <summary>
/// A team's power: its title and value.
/// </summary>
public class PowerStatsUI : MonoBehaviour
{
    public void initPowerStats(string title, string value)
    {
        transform.Find("TextTitle").GetComponent<tk2dTextMesh>().text = title;
        transform.Find("TextValue").GetComponent<tk2dTextMesh>().text = value;
    }
}
