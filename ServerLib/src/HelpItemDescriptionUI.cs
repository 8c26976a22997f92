/*
 * Fills a help item's name and description and returns the height the item needs, so a caller can
 * stack items vertically.
 */
using UnityEngine;

public class HelpItemDescriptionUI : MonoBehaviour
{
    const float BORDER_SIZE_Y = 20f;
    tk2dTextMesh tm_name = null;
    tk2dTextMesh tm_descr = null;

    float descr_pos_y = 0f;
    /// <summary>
    /// Static, so descrPosY returns the description offset from whichever instance ran Awake last.
    /// </summary>
    static float offset = 0;

    public static float descrPosY
    {
        get { return offset; }
    }

    void Awake()
    {
        tm_name = transform.Find("Name").GetComponent<tk2dTextMesh>();
        tm_descr = transform.Find("Description").GetComponent<tk2dTextMesh>();

        descr_pos_y = Mathf.Abs(tm_descr.transform.localPosition.y);

        offset = descr_pos_y;
    }

    public float init(string str_name, string str_descr, bool is_last)
    {
        tm_name.text = str_name;
        tm_descr.text = str_descr;

        var bounds = tm_descr.GetEstimatedMeshBoundsForString(str_descr);

        // Height is description offset plus estimated text height, plus a 20 border unless last;
        // e.g. offset 40 and text 100 give 160, or 140 for the last item.
        return descr_pos_y + bounds.size.y + (is_last ? 0f : BORDER_SIZE_Y);
    }
}
