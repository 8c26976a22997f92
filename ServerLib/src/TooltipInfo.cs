using UnityEngine;

/// <summary>
/// A tooltip with a text beside the finger that pressed a button.
/// </summary>
public class TooltipInfo : TooltipBase
{
    public void init(string text, Vector3 touch_pos)
    {
        Transform content = transform.Find("Content");
        content.Find("Text").GetComponent<tk2dTextMesh>().text = text;
        setPosition(touch_pos, content.GetComponent<tk2dSlicedSprite>().dimensions * 0.5f, content);
        playSoundOpen();
    }
}
