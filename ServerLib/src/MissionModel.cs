/// <summary>
/// The viewer's missions: the maps opened (AVALIABLE_MAPS_INFO).
/// </summary>
public static class MissionModel
{
    public static byte available_maps_count = 1;

    public static bool canOpenMoreThanOneMap()
    {
        return available_maps_count > 1;
    }

    // A mission battle needs heroes in the brigade and their energy.
    public static bool brigadeNoUnits() { return GlobalCache.p_viewer.brigadeUnitsCount == 0; }
    public static bool canStartFightMission(byte map_id, byte mission_id) { return !brigadeNoUnits() && UnitsModel.hasBrigadeUnitsEnergy(); }
    public static bool hasMissionStars(MissionId mission_id) { return hasMissionStars(mission_id.map_id, mission_id.mission_id); }
    public static bool hasMissionStars(byte map_id, byte mission_id) { FightMissionDoneInfo info = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id); return info != null && info.has_stars; }
    public static bool isFightMissionPassedAtLeastOnce(byte map_id, byte mission_id) { return GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id).passed_count > 0; }

    /// <summary>
    /// The raids' results come in one by one (RAID_BATTLE_AWARDS, BATTLE_MAIN_RESULT) into CurState.
    /// </summary>
    public static bool raidMissionBattle(byte map_id, byte mission_id, byte raid_count)
    {
        CurState.last_raid_result.Clear();
        CurState.last_raid_awards.Clear();
        return ServerMissions.raidMissionBattle(map_id, mission_id, raid_count);
    }

    // A task mission is opened once; its award is got once, when the viewer has
    // the runes it needs.
    public static bool canOpenTaskMission(byte map_id, byte mission_id) { return !GlobalCache.p_viewer.getTaskMissionDoneInfo(map_id, mission_id).is_opened; }
    public static bool hasViewerTaskRequirements(byte map_id, byte mission_id) { TaskMissionDoneInfo info = GlobalCache.p_viewer.getTaskMissionDoneInfo(map_id, mission_id); return GlobalCache.p_viewer.hasRunes(info.neededRuneItemId, info.neededCount); }
    public static bool canGetTaskMissionAward(byte map_id, byte mission_id) { TaskMissionDoneInfo info = GlobalCache.p_viewer.getTaskMissionDoneInfo(map_id, mission_id); return info.is_opened && !info.award_got && hasViewerTaskRequirements(map_id, mission_id); }
    public static void openTaskMission(MissionId mission_id) { ServerMissions.openTaskMission(mission_id.map_id, mission_id.mission_id); }
    public static bool getTaskMissionAward(MissionId mission_id) { return canGetTaskMissionAward(mission_id.map_id, mission_id.mission_id) && ServerMissions.getTaskMissionAward(mission_id.map_id, mission_id.mission_id); }
}
