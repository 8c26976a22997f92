/*
 * Base for tooltips that places its content beside a touch point, plays an open sound and despawns
 * itself to the Dlg pool on close. Subclasses may override the top and bottom screen margins and
 * the open sound.
 */
using UnityEngine;

public abstract class TooltipBase : MonoBehaviour {
    protected const float HIDE_SECONDS = 0.5f;

    protected virtual float borderUpY { get { return BORDER_UP_Y; } }
    const float BORDER_UP_Y = 60f;

    protected virtual float borderDownY { get { return BORDER_DOWN_Y; } }
    const float BORDER_DOWN_Y = 5f;

    protected SoundUIId sound_tip_open = SoundUIId.TOOLTIP_OPEN;

    protected float fingerOffsetX { get { return CommonFuncsView.dpi * 0.4f; } }
    protected float fingerOffsetUpY { get { return CommonFuncsView.dpi * 0.2f; } }
    protected float fingerOffsetDownY { get { return CommonFuncsView.dpi * 0.2f; } }

    public void playSoundOpen() {
        Managers.audioManager().playUI(sound_tip_open);
    }

    public virtual void closeTip() {
        Dbg.logFormat("TooltipBase.closeTip()   {0}", gameObject.name);
        PoolManager.Pools["Dlg"].Despawn(gameObject);
    }

    protected void setPosition(Vector3 touch_pos, Vector2 half_size, Transform content_tra) {
        Vector2 screen_touch_pos = CommonFuncsView.touchToScreen(touch_pos);

        // A touch at positive x puts the content to its left, and a touch elsewhere puts it to the
        // right, shifted by a finger offset plus half the content width. For example, at dpi 160 a
        // touch at x 200 with half width 100 moves to 200 - 64 - 100 = 36.
        if (screen_touch_pos.x > 0f) {
            screen_touch_pos.x -= fingerOffsetX + half_size.x;
        } else {
            screen_touch_pos.x += fingerOffsetX + half_size.x;
        }


        float border_up_screen = CommonFuncsView.halfScreenSize.y - half_size.y - borderUpY;
        float border_down_screen = half_size.y + borderDownY - CommonFuncsView.halfScreenSize.y;

        // The content is lifted by half its height, then clamped so its top stays borderUpY below
        // the screen top and its bottom stays borderDownY above the screen bottom.
        screen_touch_pos.y = Mathf.Clamp(screen_touch_pos.y + half_size.y, border_down_screen, border_up_screen);

        content_tra.position = new Vector3(screen_touch_pos.x, screen_touch_pos.y, content_tra.position.z);
    }
}
