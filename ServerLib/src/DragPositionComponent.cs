using UnityEngine;

/// <summary>
/// Follows the finger, from where the press began on the object.
/// </summary>
public class DragPositionComponent : MonoBehaviour
{
    Vector3 start_finger;
    Vector3 start_pos;

    public void init(Vector2 object_finger_pos, float scale)
    {
        start_finger = MyInput.getPosition();
        start_pos = object_finger_pos;
        transform.localScale = new Vector3(scale, scale, 1f);
        updatePosition();
    }

    public void updatePosition()
    {
        transform.position = start_pos + (MyInput.getPosition() - start_finger);
    }
}
