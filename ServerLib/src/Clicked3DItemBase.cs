using UnityEngine;

/// <summary>
/// A 3D object of a scene that is tapped through its collider: the press shrinks it (when need_scale),
/// the release restores it, and a click counts only when the press began on it.
/// </summary>
public abstract class Clicked3DItemBase : MonoBehaviour
{
    protected bool need_scale = true;
    protected bool wasPressed = false;
    private bool captions_enabled = true;
    private Vector3 original_scale = Vector3.one;

    protected virtual void Awake()
    {
        original_scale = transform.localScale;
    }

    protected void onCaptionsEnable(bool enable)
    {
        captions_enabled = enable;
    }

    void OnMouseDown()
    {
        if (captions_enabled)
            onColliderDown();
    }

    void OnMouseUp()
    {
        if (!wasPressed)
            return;
        onColliderUp();
        onColliderClick();
    }

    public virtual void onColliderDown()
    {
        wasPressed = true;
        if (need_scale)
            transform.localScale = original_scale * 0.95f;
    }

    public virtual void onColliderUp()
    {
        transform.localScale = original_scale;
    }

    public virtual void onColliderClick()
    {
        wasPressed = false;
        Managers.audioManager().playUI(SoundUIId.CLICK_01);
    }
}
