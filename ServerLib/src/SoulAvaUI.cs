using UnityEngine;

/// <summary>
/// A hero's soul: the hero's name.
/// </summary>
public class SoulAvaUI : MonoBehaviour
{
    public tk2dTextMesh tk_name;

    public void initAva(BarrackItemId barrack_item_id)
    {
        tk_name.text = HeroStrings.getHeroInfo(barrack_item_id).name;
    }
}
