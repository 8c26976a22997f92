using UnityEngine;

/// <summary>
/// Gives a hero model the animation controller of its place.
/// </summary>
public static class AnimControllerFactory
{
    public static BrigadeAnimController addBrigadeBehaviour(GameObject char3D, BarrackItemId barrack_item_id)
    {
        return char3D.AddComponent<BrigadeAnimController>();
    }
}
