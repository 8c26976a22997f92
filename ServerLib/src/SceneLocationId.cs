/// <summary>
/// The places the game switches between with ScnManager.setViewScene.
/// </summary>
public enum SceneLocationId
{
    LOC_MAINMENU,
    LOC_MAINMAP,
    LOC_MISSIONS,
    LOC_BRIGADE,
    LOC_CRUSADE,
    LOC_HERO,
    LOC_BATTLE,
}
