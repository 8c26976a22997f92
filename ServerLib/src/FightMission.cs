using System.Collections.Generic;

/// <summary>
/// A mission with a battle: its enemies.
/// </summary>
public class FightMission
{
    public byte mapId;
    public byte missionId;
    public bool isLittleMission;
    public List<MissionUnit> units = new List<MissionUnit>();
}
