using UnityEngine;

/// <summary>
/// Colours of the screens.
/// </summary>
public static class UIConst
{
    public static readonly Color CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY = Color.red;
    public static readonly Color CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY = Color.green;
}
