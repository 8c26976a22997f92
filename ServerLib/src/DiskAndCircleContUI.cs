using UnityEngine;

/// <summary>
/// A row of disks, one per page, with the current page's disk marked. Headless nothing is drawn.
/// </summary>
public class DiskAndCircleContUI : MonoBehaviour
{
    public void setElementsCount(int count) { }
    public void setElementActive(int idx) { }
}
