using UnityEngine;

/// <summary>
/// A sign on a button; its children are the icon, so the object itself stays active and can be
/// found again.
/// </summary>
public class SignIconUI : MonoBehaviour
{
    public void initSignIcon(bool sign_enable)
    {
        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActive(sign_enable);
    }
}
