/*
 * Gives one static entry point to the game's managers and scene objects. Most getters return a
 * singleton's Instance. mainMenuSceneryUI, mapOfMapsController, missionRootUI and workshopPanel
 * instead search the loaded scene on each call, so they cost more and return null when no active
 * object of that type exists.
 */
using UnityEngine;

/// <summary>
/// Hands out the managers that Starter creates.
/// </summary>
public static class Managers
{
    public static AudioManager audioManager()
    {
        return AudioManager.Instance;
    }

    public static DlgManager dlgManager()
    {
        return DlgManager.Instance;
    }

    public static MainCameraManager mainCameraManager()
    {
        return MainCameraManager.Instance;
    }

    public static MainMenuSceneryUI mainMenuSceneryUI()
    {
        // FindObjectOfType scans the scene's objects and skips inactive ones, so repeated calls
        // are not free.
        return Object.FindObjectOfType<MainMenuSceneryUI>();
    }

    public static MapOfMapsController mapOfMapsController()
    {
        return Object.FindObjectOfType<MapOfMapsController>();
    }

    public static MissionRootUI missionRootUI()
    {
        return Object.FindObjectOfType<MissionRootUI>();
    }

    public static WorkshopPanelUI workshopPanel()
    {
        return Object.FindObjectOfType<WorkshopPanelUI>();
    }

    public static ScnManager scnManager()
    {
        return ScnManager.Instance;
    }

    public static SpriteHelper spriteHelper()
    {
        return SpriteHelper.Instance;
    }

    public static TipManager tipManager()
    {
        return TipManager.Instance;
    }

    /// <summary>
    /// These one-line getters work like the ones above, each returning its type's Instance.
    /// </summary>
    public static CharEditPanel charEditPanel() { return CharEditPanel.Instance; }
    public static HelpManager helpManager() { return HelpManager.Instance; }
    public static LoaderManager loaderManager() { return LoaderManager.Instance; }
    public static TutorialManager tutorialManager() { return TutorialManager.Instance; }
    public static TutorialPanel tutorialPanel() { return TutorialPanel.Instance; }
    public static UpPanel upPanel() { return UpPanel.Instance; }

    public static BattleController battleController() { return BattleController.Instance; }
    public static BattlePanel battlePanel() { return BattlePanel.Instance; }
    public static BlockedGUI blockedGUI() { return BlockedGUI.Instance; }
    public static BrigadePanel brigadePanel() { return BrigadePanel.Instance; }
}
