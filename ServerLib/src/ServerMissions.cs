/// <summary>
/// Sends mission and map requests to the main server. Each payload starts with the map id and, for
/// most calls, the mission id, both as single bytes.
/// </summary>
public class ServerMissions
{
    public static bool startMissionBattle(byte map_id, byte mis_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(map_id);
        bytes.writeByte(mis_id);
        // A trailing zero byte follows the map and mission here.
        bytes.writeByte(0);
        return Send.call(CommandFromClient.START_MISSION_BATTLE, bytes);
    }

    public static bool raidMissionBattle(byte map_id, byte mission_id, byte raid_count)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(map_id);
        bytes.writeByte(mission_id);
        // Raids write the fixed byte 128 in the slot where startMissionBattle writes 0, then the
        // raid count, so the payload is four bytes.
        bytes.writeByte(128);
        bytes.writeByte(raid_count);
        return Send.call(CommandFromClient.RAID_MISSION_BATTLE, bytes);
    }

    public static bool openPortalMissionDlg(byte map_id, byte mission_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(map_id);
        bytes.writeByte(mission_id);
        return Send.call(CommandFromClient.OPEN_PORTAL_DLG, bytes);
    }

    public static bool getTaskMissionAward(byte map_id, byte mission_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(map_id);
        bytes.writeByte(mission_id);
        return Send.call(CommandFromClient.GET_TASK_MISSION_AWARD, bytes);
    }

    public static bool getAwardMapPassed(byte map_id, byte for_stars)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(map_id);
        // The second byte is the star count the award is claimed for, not a mission id.
        bytes.writeByte(for_stars);
        return Send.call(CommandFromClient.GET_MISSION_MAP_PASSED_AWARD, bytes);

    }

    public static bool openTaskMission(byte map_id, byte mission_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(map_id);
        bytes.writeByte(mission_id);
        return Send.call(CommandFromClient.OPEN_TASK_MISSION, bytes);
    }
}
