/*
 * Handles clicks on the main-menu map building. After an accepted click it waits 0.1 seconds, then
 * opens either the main map scene or the missions scene, depending on whether more than one map
 * can be opened.
 */
using UnityEngine;
using System.Collections;

public class MainMenuMainMap : Clicked3DItemBase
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
        yield return new WaitForSeconds(0.1f);
        if (MissionModel.canOpenMoreThanOneMap())
        {
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMAP, SceneLocationId.LOC_MAINMENU);
        }
        else
        {
            // With only one map available, open dialogs are closed, the missions scene is shown
            // directly, and map 0 is selected.
            Managers.dlgManager().CloseAllDlg();
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMENU);
            Managers.missionRootUI().setMap(0);
        }
    }
}
