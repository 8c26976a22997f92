using UnityEngine;

/// <summary>
/// Shows a panel's parts one after another; here they show at once, as they are.
/// </summary>
public class FluentlyVisibleUI : MonoBehaviour
{
    public void setAllActive(bool is_active)
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(is_active);
    }

    public void OnStartAnimate(float interval)
    {
    }
}
