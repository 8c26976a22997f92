/*
 * Base button over a tk2dUIItem that turns its down, release, up and click events into C# events.
 * It plays click sounds, grays its sliced sprites when set non-interactive and shows an optional
 * tooltip on press. Awake is guarded by a flag, so setInteractive, setName and the sprite
 * accessors can call it before Unity does, and subclasses override it and call the base. Sprite
 * colors are captured once in Awake and restored when the button becomes interactive again.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class ButtonScript : MonoBehaviour
{

    public GameObject go_btn_down;
    public tk2dTextMesh btn_name;
    tk2dSlicedSprite[] sprites;
    Color[] original_colors;
    Color dark_color = Color.gray;
    string tooltip_descr = string.Empty; bool show_tooltip_descr = false;
    bool is_initialize_btn;
    public SoundUIId sound_ui_id_click = SoundUIId.CLICK_01;

    #region unity mono methods
    public bool IsInteractive { get; private set; }
    protected virtual void Awake() {
        if (is_initialize_btn)
            return;

        IsInteractive = true;

        // Only sprites found here are tinted later, and their current colors are what
        // setInteractive(true) restores.
        sprites = GetComponentsInChildren<tk2dSlicedSprite>();
        
        uiItem.OnDown += OnDown;
        uiItem.OnRelease += OnRelease;
        // OnUp shares the OnRelease handler, so both hide the down graphic and raise action_up.
        uiItem.OnUp += OnRelease;
        uiItem.OnClick += OnClick;

        sprites_length = sprites.Length;
        original_colors = new Color[sprites_length];
        for (int i = 0; i < sprites_length; i++) {
            original_colors[i] = sprites[i].color;
        }

        is_initialize_btn = true;
    }


    void OnRelease() {
        if (IsInteractive && go_btn_down != null) {
            go_btn_down.SetActive(false);
        }
        if (action_up != null) {
            action_up();
        }
    }

    void OnDown() {
        if (IsInteractive && go_btn_down != null) {
            go_btn_down.SetActive(true);
        }
        // onDownUIItem fires only when the button is NOT interactive, so a disabled button can
        // still report presses; the down and double-press callbacks fire only when it is.
        if (!IsInteractive && onDownUIItem != null) {
            onDownUIItem(uiItem);
        }
        if (IsInteractive && action_down != null) {
            action_down();
        }
        if (IsInteractive && onDownLotsOf != null) {
            onDownTimes();
        }
        // The tooltip shows on every press, interactive or not.
        if (show_tooltip_descr) {
          Managers.tipManager().AddTooltipInfo(tooltip_descr, uiItem);
        }

    }

    int down_count;
    float start_time;
    /// <summary>
    /// Counts presses within 0.5 seconds of the first. Presses at 0.0 and 0.3 fire onDownLotsOf and
    /// reset the count. Presses at 0.0 and 0.7 only reset it, so the next press opens a new window.
    /// </summary>
    void onDownTimes() {
        if (down_count == 0) {
            down_count = 1;
            start_time = Time.time;
        }
        else if (Time.time - start_time < 0.5f) {
            down_count += 1;
            if (down_count >= 2) {
                onDownLotsOf();
                down_count = 0;
            }
        }
        else {
            down_count = 0;
        }
    }

    public System.Action action_click_destroy;
    void OnClick() {
        if (!IsInteractive) {
            Managers.audioManager().playUI(SoundUIId.CLICK_ERROR); 
            return;
        }
        Managers.audioManager().playUI(sound_ui_id_click);
        // action_click_destroy is one-shot: it runs before action_click and is cleared after its
        // first call.
        if (action_click_destroy != null) {
            action_click_destroy();
            action_click_destroy = null;
        }
        if (action_click != null) {
            action_click();
        }
    }
    #endregion unity mono methods

    public void setInteractive(bool is_interactive) {
        if (!is_initialize_btn) {
            Awake();
        }
        IsInteractive = is_interactive;

        for (int i = 0; i < sprites_length; i++) {
            // Non-interactive tints every captured sprite the same gray; interactive gives each
            // sprite back its own captured color.
            sprites[i].color = is_interactive ? original_colors[i] : dark_color;
        }
    }

    public void setName(string name) {
        if (!is_initialize_btn) {
            Awake();
        }

        if (btn_name == null)
            return;

        tk2dTextMeshExpands.scaledOneLineText(btn_name, name);
    }

    /// <summary>
    /// Both values are only stored; OnDown reads them on the next press.
    /// </summary>
    public void setDesc(bool show_tooltip = false, string descr = null) {
        this.show_tooltip_descr = show_tooltip;
        this.tooltip_descr = descr;
    }

    InsideAnchor base_ia;
    InsideAnchor baseInsideAnchor { get { if (base_ia == null) base_ia = GetComponent<InsideAnchor>(); return base_ia; } }
    public void moveInsideAnchorX(float new_x) {
        // With no InsideAnchor this does nothing; otherwise only the x offset changes, and the
        // anchors are recomputed at once.
        if (baseInsideAnchor == null) return;
        baseInsideAnchor.xyz_offset.x = new_x; baseInsideAnchor.forceUpdateAnchors();
    }
    public event Action<tk2dUIItem> onDownUIItem;
    public event Action action_down, action_up, action_click, onDownLotsOf;
    tk2dUIItem tk2dui_item;
    public tk2dUIItem uiItem { get { if (tk2dui_item == null) tk2dui_item = GetComponent<tk2dUIItem>(); return tk2dui_item; } }
    tk2dSlicedSprite btn_base;
    tk2dSlicedSprite btnBase { get { if (btn_base == null) btn_base = transform.Find("ButtonGraphic").GetComponent<tk2dSlicedSprite>(); return btn_base; } }
    tk2dSlicedSprite btn_down;
    tk2dSlicedSprite btnDown { get { if (btn_down == null) btn_down = transform.Find("ButtonGraphic/ButtonDown").GetComponent<tk2dSlicedSprite>(); return btn_down; } }
    /// <summary>
    /// Both accessors read the first sliced sprite found in Awake, so the button needs at least
    /// one.
    /// </summary>
    public Transform btnTransform { get { if (!is_initialize_btn) { Awake(); } return sprites[0].transform; } }
    public Vector2 btnDimensions { get { if (!is_initialize_btn) { Awake(); } return sprites[0].dimensions; } }
    public string btnSortingLayer { get { return sprites[0].SortingLayer; } }
    int sprites_length;

    // 0-blue 1-green 2-gray 3-red
    public void setBtnColor(int clr_id) {
        // Unknown ids keep the G default, like id 1; id 3, for example, sets btn_base_01_pushed_R
        // on the base and btn_base_01_normal_R on the down graphic.
        var color_id = "G";
        switch (clr_id) {
            case 0: color_id = "B"; break;
            case 1: color_id = "G"; break;
            case 2: color_id = "Gray"; break;
            case 3: color_id = "R"; break;
        }
        Managers.spriteHelper().setSpriteMainLit(btnBase, string.Format("btn_base_01_pushed_{0}", color_id));
        Managers.spriteHelper().setSpriteMainLit(btnDown, string.Format("btn_base_01_normal_{0}", color_id));
    }
}
