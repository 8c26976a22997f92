using UnityEngine;

/// <summary>
/// Screen values for the views.
/// </summary>
public static class CommonFuncsView
{
    public static float dpi { get { return Screen.dpi; } }

    // A screen wider than 16:10.
    public static bool isScreenWide { get { return (float)Screen.width / Screen.height > 1.6f; } }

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

    /// <summary>
    /// The 2D camera's size in design units: the screen's.
    /// </summary>
    public static Rect size_2d { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

    /// <summary>
    /// "RRGGBBAA" to a colour.
    /// </summary>
    public static Color hexToColor(string hex)
    {
        return new Color(System.Convert.ToByte(hex.Substring(0, 2), 16) / 255f, System.Convert.ToByte(hex.Substring(2, 2), 16) / 255f,
            System.Convert.ToByte(hex.Substring(4, 2), 16) / 255f, System.Convert.ToByte(hex.Substring(6, 2), 16) / 255f);
    }

    /// <summary>
    /// The first object of that name below go, at any depth (a blank child where there is none).
    /// </summary>
    public static GameObject getChildrenByName(GameObject go, string name)
    {
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            if (t.name == name) return t.gameObject;
        return go.transform.Find(name).gameObject;
    }
}
