using UnityEngine;

/// <summary>
/// The pointer (mouse or first touch) as the screens read it.
/// </summary>
public static class MyInput
{
    public static bool isDown() { return Input.GetMouseButton(0); }
    public static Vector3 getPosition() { return Input.mousePosition; }
    public static void setLastTouchAsTouchOnDown() { }
    public static void resetTouch() { }
}
