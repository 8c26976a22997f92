using System.Collections;
using UnityEngine;

/// <summary>
/// The caption over a building: a button with its name and icon and a sign; a tap on it taps the
/// building. Hidden while the captions are off.
/// </summary>
public abstract class BaseBuildingCaptionUI : MonoBehaviour
{
    public BuildingPositionControllerUI.Buildings building_id;

    protected BuildingPositionControllerUI building_position_controller = null;
    protected ButtonScenePassingUI btn_capture = null;
    protected Transform btn_transform = null;

    protected virtual void Awake()
    {
        btn_capture = GetComponentInChildren<ButtonScenePassingUI>();
        btn_transform = btn_capture.transform;
        btn_capture.action_click += onClickCaption;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    }

    /// <summary>
    /// The sign is checked at the end of the frame, after an override's init has run through too, so
    /// a lock it adds is known.
    /// </summary>
    protected virtual void init()
    {
        onChangeLanguage();
        StartCoroutine(checkSignAfterInit());
    }

    IEnumerator checkSignAfterInit()
    {
        yield return new WaitForEndOfFrame();
        checkSign();
    }

    protected void onCaptionsEnable()
    {
        btn_capture.gameObject.SetActive(true);
        checkSign();
    }

    protected void onCaptionsDisable()
    {
        btn_capture.gameObject.SetActive(false);
    }

    void onClickCaption()
    {
        Clicked3DItemBase item = clicked3DItemBase;
        if (item == null)
            return;
        item.onColliderDown();
        item.onColliderUp();
        item.onColliderClick();
    }

    protected abstract void checkSign();

    protected abstract void onChangeLanguage();

    protected abstract Clicked3DItemBase clicked3DItemBase { get; }
}
