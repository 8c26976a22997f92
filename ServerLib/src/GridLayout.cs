using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the active children in a column, one step_y apart downwards from the top.
/// </summary>
public class GridLayout : MonoBehaviour
{
    public float step_y = 100f;
    // The children laid out, all of them or the first count + 1.
    public List<Transform> child_list = new List<Transform>();

    /// <summary>
    /// With to_start, the scroll also goes back to the start of the list.
    /// </summary>
    public void updatePosAndContentLength(tk2dUIScrollableArea scroll, bool to_start = false)
    {
        int count = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(child.localPosition.x, -step_y * count, child.localPosition.z);
            ++count;
        }
        scroll.ContentLength = step_y * count;
        findChild();
        if (to_start)
            scroll.Value = 0f;
    }

    // Content for count + 1 rows.
    public void setContentLength(tk2dUIScrollableArea scroll, int last_idx)
    {
        scroll.ContentLength = step_y * (last_idx + 1);
    }

    public int childCount { get { return child_list.Count; } }

    public void findChild()
    {
        child_list.Clear();
        for (int i = 0; i < transform.childCount; ++i)
            if (transform.GetChild(i).gameObject.activeSelf) child_list.Add(transform.GetChild(i));
    }

    public void updatePos() { updatePos(transform.childCount - 1, false); }
    public void updatePos(int last_idx) { updatePos(last_idx, false); }
    public void updatePos(int last_idx, bool to_start)
    {
        findChild();
        for (int i = 0; i < child_list.Count && i <= last_idx; ++i)
            child_list[i].localPosition = new Vector3(child_list[i].localPosition.x, -step_y * i, child_list[i].localPosition.z);
    }
}
