using UnityEngine;

/// <summary>
/// The main menu's buildings, by which the captions find theirs.
/// </summary>
public class BuildingPositionControllerUI : MonoBehaviour
{
    public enum Buildings
    {
        MainMenu_Arena,
        MainMenu_Boss_mission,
        MainMenu_Brigade,
        MainMenu_Gate,
        MainMenu_Hall_of_Glory,
        MainMenu_Missions,
        MainMenu_Workshop,
    }
}
