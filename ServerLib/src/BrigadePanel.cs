using UnityEngine;

/// <summary>
/// The brigade place: remembers the mission it was opened from, to go back to its battle.
/// </summary>
public class BrigadePanel : SingletonMonoBehaviour<BrigadePanel>
{
    public MissionId from_mission;

    public void setFromMissionBattle(byte map_id, byte mission_id)
    {
        from_mission = new MissionId(map_id, mission_id);
    }
}
