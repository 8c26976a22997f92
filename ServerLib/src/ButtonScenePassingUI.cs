/*
 * ButtonScript variant with a sign icon and an optional icon sprite. It is set up through initBtn,
 * which runs Awake itself if Unity has not yet done so.
 */
using UnityEngine;

public class ButtonScenePassingUI : ButtonScript {
    SignIconUI sign_icon;
    public tk2dSlicedSprite button_icon;

    bool is_initialize;

    #region unity mono methods
    protected override void Awake() {
        base.Awake();
        
        sign_icon = GetComponentInChildren<SignIconUI>();
        // A Unity object tests false when unassigned, so a button with no serialized btn_name
        // falls back to the first text mesh among its children.
        if (!btn_name) {
            btn_name = GetComponentInChildren<tk2dTextMesh>();
        }
        
        is_initialize = true;
    }
    #endregion unity mono methods

    public void initBtn(string btn_name, IconBtnsName icon_name = IconBtnsName.NO_ICON) {
        if (!is_initialize) {
            Awake();
        }
        // The sprite is set by id even for NO_ICON, while the icon object is hidden.
        setName(btn_name); button_icon.gameObject.SetActive(icon_name != IconBtnsName.NO_ICON); Managers.spriteHelper().setSpriteIconById(button_icon, icon_name);
    }

    public void initBtn(string btn_name, bool show_icon = false) { 
        if (!is_initialize) {
            Awake();
        }
        setName(btn_name); button_icon.gameObject.SetActive(show_icon); 
    }

    public void initSign(bool sign_enable) { sign_icon.initSignIcon(sign_enable); }

    public ButtonScript buttonScript { get { return this; } }
}
