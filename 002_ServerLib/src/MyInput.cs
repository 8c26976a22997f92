using UnityEngine;

/// <summary>
/// The pointer (mouse or first touch) as the screens read it.
/// </summary>
public static class MyInput
{
    private static Vector3 touch_on_down;

    public static bool isDown() { return Input.GetMouseButton(0); }
    public static Vector3 getPosition() { return Input.mousePosition; }
    public static void setLastTouchAsTouchOnDown() { touch_on_down = Input.mousePosition; }
    public static void resetTouch() { touch_on_down = Vector3.zero; }
}
