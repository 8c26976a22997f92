using UnityEngine;

/// <summary>
/// Screen values for the views.
/// </summary>
public static class CommonFuncsView
{
    public static float dpi { get { return Screen.dpi; } }

    public static Vector2 halfScreenSize { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

    /// <summary>
    /// A touch position (from the lower left corner) in coordinates centred on the screen.
    /// </summary>
    public static Vector2 touchToScreen(Vector3 touch_pos)
    {
        return new Vector2(touch_pos.x, touch_pos.y) - halfScreenSize;
    }

    /// <summary>
    /// The viewer level a main menu building opens at; the gate's 33 is the crusade's level that
    /// MainMenuGate checks.
    /// </summary>
    public static short getNeedLvlForBuilding(BuildingPositionControllerUI.Buildings building_id)
    {
        switch (building_id)
        {
            case BuildingPositionControllerUI.Buildings.MainMenu_Gate:
                return 33;
            case BuildingPositionControllerUI.Buildings.MainMenu_Arena:
                return 10;
            case BuildingPositionControllerUI.Buildings.MainMenu_Boss_mission:
                return 20;
            case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
                return 5;
            default:
                return 1;
        }
    }
}
