/// <summary>
/// Missions' names.
/// </summary>
public static class MissionNames
{
    /// <summary>
    /// Map and mission numbers are zero-based bytes shown one-based: map 0, mission 4 formats as 1
    /// and 5.
    /// </summary>
    public static string getMissionName(MissionId mission_id)
    {
        return string.Format(DialogsS.MISSION_NAME, mission_id.map_id + 1, mission_id.mission_id + 1);
    }

    /// <summary>
    /// Uses the same one-based numbering as the name.
    /// </summary>
    public static string getMissionDescr(MissionId mission_id)
    {
        return string.Format(DialogsS.MISSION_DESCR, mission_id.map_id + 1, mission_id.mission_id + 1);
    }
}
