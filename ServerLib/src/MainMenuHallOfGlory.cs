/*
 * Handles clicks on the Hall of Glory building by opening its dialog 0.1 seconds after an accepted
 * click. A click is accepted only when wasPressed is set.
 */
using UnityEngine;
using System.Collections;

public class MainMenuHallOfGlory : Clicked3DItemBase
{
    protected override void Awake()
    {
        base.Awake();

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
        // The short delay runs after the base click handling and before the dialog opens.
        yield return new WaitForSeconds(0.1f);
        Managers.dlgManager().AddDlgHallOfGlory();
    }
}
