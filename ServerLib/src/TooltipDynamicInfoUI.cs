using UnityEngine;

/// <summary>
/// A tooltip whose text changes while it is shown.
/// </summary>
public class TooltipDynamicInfoUI : MonoBehaviour
{
    public void setMessage(string message)
    {
        transform.Find("Content/Text").GetComponent<tk2dTextMesh>().text = message;
    }
}
