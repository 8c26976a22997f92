using System;

/// <summary>
/// The hero screen's own hints: the buttons that lead to another hero or away.
/// </summary>
public class CharEditTutorial : TutorialBase
{
    public Action callbackChangedTab;

    // Its fingers share the parts' finger id; the parts' tutorials, not this, answer the dialogs.
    protected override void OnEnable() { }

    public void helperClickBtnPrev(FingerId finger_id)
    {
        this.finger_id = finger_id;
        addHelperFinger(string.Empty, Managers.charEditPanel().btn_prev, "SceneLayer");
    }

    public void helperClickBtnClose(FingerId finger_id)
    {
        this.finger_id = finger_id;
        addHelperFinger(string.Empty, Managers.charEditPanel().btn_close, "SceneLayer");
    }

    /// <summary>
    /// The help is done: the hints wait for the open dialogs to close, then point at the way out.
    /// </summary>
    public void waitForClose(bool close_dlgs, bool point_close, bool point_prev)
    {
        if (point_close) helperClickBtnClose(FingerId.HELP_HERO_INFO);
        if (point_prev) helperClickBtnPrev(FingerId.HELP_HERO_INFO);
    }
}
