using UnityEngine;

/// <summary>
/// Keeps the object at its anchor point plus xyz_offset. Headless there are no screen edges to
/// anchor to, so the anchor point is the parent's origin and the offset is the local position.
/// </summary>
public class InsideAnchor : MonoBehaviour
{
    public Vector3 xyz_offset;

    void Awake()
    {
        // The scene that set the offset is missing; the object's place stands for it.
        xyz_offset = transform.localPosition;
    }

    public void forceUpdateAnchors()
    {
        transform.localPosition = xyz_offset;
    }
}
