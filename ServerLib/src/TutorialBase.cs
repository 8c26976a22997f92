using System;
using UnityEngine;

/// <summary>
/// A screen's tutorial or help hints: fingers on the tutorial panel, and the dialogs opened and
/// closed meanwhile.
/// </summary>
public class TutorialBase : MonoBehaviour
{
    protected FingerId finger_id = FingerId.NO_FINGER_ID;

    protected virtual void OnEnable()
    {
        SkyViewEventManager.openDlg += dlgOpen;
        SkyViewEventManager.closeDlg += dlgClose;
    }

    protected virtual void OnDisable()
    {
        SkyViewEventManager.openDlg -= dlgOpen;
        SkyViewEventManager.closeDlg -= dlgClose;
    }

    protected virtual void dlgOpen(DlgBase dlg_base)
    {
        deleteHelperFinger(finger_id);
    }

    protected virtual void dlgClose(DlgBase dlg_base)
    {
        deleteHelperFinger(finger_id);
    }

    /// <summary>
    /// False when the screen is not ready and on_ready will be called again; here it always is.
    /// </summary>
    protected bool initializeDelay(Action on_ready)
    {
        return true;
    }

    protected void addHelperFinger(string text_key, ButtonScript button, string sorting_layer_name)
    {
        Managers.tutorialPanel().addHelperFinger(finger_id, button.transform);
    }

    protected void addHelperFinger(string text_key, Transform target, Action on_click, Vector2 size, bool is_round, string sorting_layer_name)
    {
        Managers.tutorialPanel().addHelperFinger(finger_id, target);
    }

    protected void addHelperCloseDlg(DlgBase dlg_base)
    {
        addHelperFinger(string.Empty, dlg_base.btn_close, dlg_base.sorting_layer_name);
    }

    protected void deleteHelperFinger(FingerId finger_id)
    {
        Managers.tutorialPanel().deleteHelperFinger(finger_id);
    }

    protected void completeTask()
    {
        deleteHelperFinger(finger_id);
    }

    protected bool isDlgSettingInFirstStageTutorial(DlgBase dlg_base)
    {
        return false;
    }
}
