using UnityEngine;

/// <summary>
/// The avatar of the hero being dragged.
/// </summary>
public class HeroAvaUI : MonoBehaviour
{
    public void initAva(BarrackItemId barrack_item_id)
    {
        Dbg.logFormat("HeroAvaUI.initAva( {0} )", barrack_item_id);
    }
}
