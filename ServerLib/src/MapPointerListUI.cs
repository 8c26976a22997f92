using UnityEngine;

/// <summary>
/// The places where a hero's soul can be found.
/// </summary>
public class MapPointerListUI : MonoBehaviour
{
    public tk2dTextMesh tk_places;

    public void addBarrackItemId(BarrackItemId barrack_item_id)
    {
        tk_places.text = string.Format(DialogsS.DLG_FIND_SOUL_PLACES, HeroStrings.getHeroInfo(barrack_item_id).name);
    }
}
