using System;
using UnityEngine;

/// <summary>
/// Tells who listens where a press on this object's collider began: on the screen and on the object.
/// </summary>
public class DownPositionComponent : MonoBehaviour
{
    public event Action<DownPositionComponent, Vector2, Vector2> onDown;

    void OnMouseDown()
    {
        if (onDown != null)
            onDown(this, MyInput.getPosition(), transform.position);
    }
}
