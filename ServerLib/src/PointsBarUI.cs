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

    /// <summary>
    /// A bar that grows from cur to a later count (none when 0) shows where it ends.
    /// </summary>
    public void setPointsBar(int cur, int need, int added, float time, float delay)
    {
        tk_points.text = string.Format("{0}/{1}", added > 0 ? added : cur, need);
    }
}
