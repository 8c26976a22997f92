using UnityEngine;

/// <summary>
/// The main menu's scenery: its buildings under "Buildings", each named after its BuildingPositionControllerUI.Buildings id.
/// </summary>
public class MainMenuSceneryUI : MonoBehaviour
{
    public Clicked3DItemBase getClicked3DMainMenuItem(BuildingPositionControllerUI.Buildings building_id)
    {
        Transform building = transform.Find("Buildings/" + building_id);
        return building == null ? null : building.GetComponent<Clicked3DItemBase>();
    }
}
