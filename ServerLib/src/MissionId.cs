/// <summary>
/// A mission: its map and its number on the map.
/// </summary>
public class MissionId
{
    public byte map_id;
    public byte mission_id;

    public MissionId(byte map_id, byte mission_id) { this.map_id = map_id; this.mission_id = mission_id; }
}
