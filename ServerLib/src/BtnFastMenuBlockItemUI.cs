using UnityEngine;

/// <summary>
/// The lock shown on a button while the viewer is below its level: the level needed.
/// </summary>
public class BtnFastMenuBlockItemUI : MonoBehaviour
{
    public void init(short need_lvl)
    {
        GetComponentInChildren<tk2dTextMesh>().text = string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, need_lvl);
    }
}
