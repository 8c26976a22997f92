using UnityEngine;

/// <summary>
/// A row of disks, one per page, with the current page's disk marked. Headless nothing is drawn:
/// it keeps the count and the marked one.
/// </summary>
public class DiskAndCircleContUI : MonoBehaviour
{
    public int elements_count;
    public int active_element;

    public void setElementsCount(int count)
    {
        elements_count = count;
    }

    public void setElementActive(int idx)
    {
        active_element = idx;
    }
}
