/*
 * Keeps the shown rune and a grey flag, and each setter redraws the name from both, so
 * initRuneItem and setRuneGrayscale work in either order.
 */
using UnityEngine;

/// <summary>
/// A rune's icon: its name, grey while not inserted.
/// </summary>
public class RuneItemUI : MonoBehaviour
{
    public tk2dTextMesh tk_name;
    private RuneItem rune_item;
    private bool is_gray;

    public void initRuneItem(RuneItem rune_item)
    {
        this.rune_item = rune_item;
        draw();
    }

    public void setRuneGrayscale(bool is_gray)
    {
        this.is_gray = is_gray;
        draw();
    }

    public void setEnableRune(float time, float delay)
    {
        setRuneGrayscale(false);
    }

    private void draw()
    {
        // With no rune the name is empty; otherwise the grey flag picks the format that gets the
        // rune's id.
        tk_name.text = rune_item == null ? "" : string.Format(is_gray ? CharEditS.RUNE_NOT_INSERTED : CharEditS.RUNE_INSERTED, rune_item.rune_item_id);
    }
}
