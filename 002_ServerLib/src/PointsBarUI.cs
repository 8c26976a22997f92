using UnityEngine;

/// <summary>
/// A bar of points out of a needed count, shown as "cur/need".
/// </summary>
public class PointsBarUI : MonoBehaviour
{
    public tk2dTextMesh tk_points;

    public void init(bool show_text, bool show_need, bool b3, bool b4, bool b5, bool b6)
    {
    }

    public void setPointsBar(int cur, int need, int added, float time, float delay)
    {
        tk_points.text = string.Format("{0}/{1}", cur, need);
    }
}
