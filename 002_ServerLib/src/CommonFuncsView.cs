using UnityEngine;

/// <summary>
/// Screen values for the views.
/// </summary>
public static class CommonFuncsView
{
    public static float dpi { get { return Screen.dpi; } }

    public static Vector2 halfScreenSize { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

    /// <summary>
    /// A touch position (from the lower left corner) in coordinates centred on the screen.
    /// </summary>
    public static Vector2 touchToScreen(Vector3 touch_pos)
    {
        return new Vector2(touch_pos.x, touch_pos.y) - halfScreenSize;
    }
}
