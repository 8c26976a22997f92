/*
 * Base for pooled popup dialogs. Awake caches the panel sprite and its starting position, wires
 * the close button and the language-change event, and runs onChangeLanguage once so subclasses can
 * set their texts. closeDlg fades the colour group and can shrink the panel toward a point set by
 * setClosePosition. It then returns the object to the "Dlg" pool once the tween time has passed,
 * and notifies both event managers. OnSpawn and OnDespawn play the open and close sounds, and
 * OnDespawn puts the panel back at its cached position and unit scale. The item helpers forward to
 * extension methods and pass along the dialog's sorting layer.
 */
using System.Collections;
using UnityEngine;

public abstract class DlgBase : MonoBehaviour
{
    private tk2dUITweenItem dlg_tween_item = null;
    protected TweenUIColorGroup ui_color_group = null;

    public tk2dTextMesh txt_title;
    public tk2dTextMesh txt_subtitle;

    /// <summary>
    /// Hidden in the inspector. changeSortingLayer updates it, and spawnItem passes it on so
    /// spawned items draw on the same layer as the dialog.
    /// </summary>
    [HideInInspector]
    public string sorting_layer_name = "DLGLayer0";

    public tk2dSlicedSprite spr_base;
    public ButtonScript btn_ok;
    public ButtonScript btn_cancel;
    public ButtonScript btn_close;

    public bool hide_of_another_dlg_open = true;

    /// <summary>
    /// Set only through setClosePosition and cleared at the end of every closeDlg, so the
    /// shrink-to-point animation applies to a single close.
    /// </summary>
    private bool close_to_position = false;
    private Vector3 position_to_close = Vector3.zero;
    private Vector2 dlg_position = Vector2.zero;
    private float close_tween_duration = 0.2f;

    protected SoundUIId sound_dlg_open = SoundUIId.DLG_OPEN;
    protected SoundUIId sound_dlg_close = SoundUIId.DLG_CLOSE;

    protected virtual void Awake()
    {
        if (spr_base == null)
            spr_base = gameObject.GetComponent<tk2dSlicedSprite>();

        // Saved once here; OnDespawn restores x and y from it after a close tween has moved the
        // panel.
        dlg_position = spr_base.transform.position;

        if (btn_close)
            btn_close.action_click += closeDlg;

        dlg_tween_item = GetComponent<tk2dUITweenItem>();
        ui_color_group = GetComponentInChildren<TweenUIColorGroup>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        // Runs once here so texts are set before the first language change event arrives.
        onChangeLanguage();
    }

    public void setTitle(string name_title)
    {
        if (txt_title != null && name_title != null)
            txt_title.text = name_title;
    }

    public void setScaledTitle(string str_title)
    {
        if (txt_title != null && str_title != null)
            txt_title.scaledOneLineText(str_title);
    }

    public void setSubtitle(string name_subtitle)
    {
        if (txt_subtitle != null && name_subtitle != null)
            txt_subtitle.text = name_subtitle;
    }

    public void changeSortingLayer(string sorting_layer_name = "DLGLayer0")
    {
        this.sorting_layer_name = sorting_layer_name;
        LayersManager.changeSortingLayer(gameObject, sorting_layer_name);
    }

    public void setClosePosition(Vector3 pos)
    {
        close_to_position = true;
        position_to_close = pos;
    }

    public virtual void closeDlg()
    {
        Dbg.logFormat("DlgBase.closeDlg()   {0}", gameObject.name);

        if (ui_color_group != null)
            ui_color_group.setGroupAlpha(0.0f, close_tween_duration, 0.0f);

        float wait_time = 0.0f;
        // The shrink-and-move tween is skipped when the object is inactive, since coroutines
        // cannot start then, or when the game is nearly paused; in those cases the dialog despawns
        // with no delay.
        if (close_to_position && gameObject.activeInHierarchy && Time.timeScale > 0.1f)
        {
            StartCoroutine(TweenUI.tweenScaleGameObj(spr_base.gameObject, spr_base.transform.localScale.x, 0.0f, close_tween_duration));
            StartCoroutine(TweenUI.tweenGameObjInLocalPos(spr_base.gameObject, spr_base.transform.position, position_to_close, close_tween_duration));
            wait_time = close_tween_duration;
        }

        // Despawn is delayed by wait_time, which is 0.2 seconds when the tween ran, so the
        // animation can finish first.
        PoolManager.Pools["Dlg"].Despawn(gameObject, wait_time);
        SkyViewEventManager.closeDlg(this);
        UIEventManager.dlgClose(this);
        position_to_close = Vector3.zero;
        close_to_position = false;
    }

    private IEnumerator OnSpawn()
    {
        if (dlg_tween_item != null)
            dlg_tween_item.ButtonDown();

        if (ui_color_group != null)
            ui_color_group.setGroupAlpha(-1.0f, close_tween_duration, 0.0f);

        Managers.audioManager().playUI(sound_dlg_open);

        yield return null;
    }

    private IEnumerator OnDespawn()
    {
        // Keeps the current z, so only the on-screen position is restored.
        spr_base.transform.position = new Vector3(dlg_position.x, dlg_position.y, spr_base.transform.position.z);
        spr_base.transform.localScale = Vector3.one;
        Managers.audioManager().playUI(sound_dlg_close);

        yield return null;
    }

    protected virtual void onChangeLanguage()
    {
    }

    protected GameObject spawnItem(ItemsUIIds items_ui_ids, Transform root)
    {
        return this.mySpawnItem(items_ui_ids, root, sorting_layer_name);
    }

    protected void despawnItems(GridLayout grid_layout)
    {
        this.myDespawnItems(grid_layout);
    }

    protected void despawnItem(GameObject go_item)
    {
        this.myDespawnItem(go_item);
    }
}
