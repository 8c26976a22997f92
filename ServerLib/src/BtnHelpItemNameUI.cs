/*
 * Selectable help-item name row. Across all instances, only one row is highlighted at a time,
 * tracked through the shared static last_selected; a click highlights the row and reports its
 * index through the static onDown event.
 */
using UnityEngine;

public class BtnHelpItemNameUI : MonoBehaviour
{
    tk2dTextMesh tm_title = null;
    GameObject go_highlight = null;

    /// <summary>
    /// Index set by setId and passed to onDown handlers on click; stays 0 if setId is never called.
    /// </summary>
    byte this_index = 0;

    public static event System.Action<byte> onDown;

    public static  BtnHelpItemNameUI last_selected = null;

    void Awake()
    {
        tm_title = GetComponentInChildren<tk2dTextMesh>();
        go_highlight = transform.Find("Border").gameObject;
        highLight(false);
    }

    public void setId(byte cur_index)
    {
        this_index = cur_index;
    }

    public void init(string str_title)
    {
        tk2dTextMeshExpands.scaledOneLineText(tm_title, str_title);
    }

    public void select()
    {
        // Only the previously selected row is switched off, so selecting the same row twice just
        // re-highlights it.
        if (last_selected != null)
        {
            last_selected.highLight(false);
        }

        last_selected = this;
        last_selected.highLight(true);
    }

    public void highLight(bool high_light)
    {
        go_highlight.SetActive(high_light);
    }

    void OnMouseDown()
    {
        select();
        onDown(this_index);
    }
}
