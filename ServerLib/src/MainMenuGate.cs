/*
 * Handles clicks on the main-menu gate building. A click is acted on only when wasPressed is set,
 * and a coroutine waits 0.1 seconds before acting. It then shows a level tooltip if the viewer is
 * below level 33, or switches to the crusade scene.
 */
using UnityEngine;
using System.Collections;

public class MainMenuGate : Clicked3DItemBase
{
    protected override void Awake()
    {
        base.Awake();
        need_scale = false;

        SkyViewEventManager.onMainMenuCaptionsEnable += onCaptionsEnable;
    }

    public override void onColliderDown()
    {
        base.onColliderDown();
    }

    public override void onColliderUp()
    {
        base.onColliderUp();
    }

    public override void onColliderClick()
    {
        if (wasPressed)
        {
            base.onColliderClick();

            StartCoroutine(delayBeforeClick());
        }
    }

    IEnumerator delayBeforeClick()
    {
        yield return new WaitForSeconds(0.1f);
        // The same level, 33, is used for the check and for the tooltip text, so change both
        // together.
        if (!GlobalCache.p_viewer.hasNeededLevel(33))
        {
            Managers.tipManager().AddTooltipMessage(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, 33));
        }
        else
        {
            Managers.scnManager().setViewScene(SceneLocationId.LOC_CRUSADE, SceneLocationId.LOC_MAINMENU);
        }
    }
}
