using System.Collections.Generic;

/// <summary>
/// The viewer's crusade: its brigade (CRUSADE_PLAYER_BRIGADE), its heroes' health (CRUSADE_UNITS_STATE),
/// the missions won (CRUSADE_WON_COUNT) and the crusades started today (CRUSADES_STARTED_TODAY).
/// </summary>
public class Crusade
{
    public BrigadeSet player_brigade = new BrigadeSet();
    public Dictionary<BarrackItemId, int> units_health = new Dictionary<BarrackItemId, int>();
    public byte won_count;
    public byte crusades_started_today;

    /// <summary>
    /// A byte count, then each hero (UInt16) and its health left (Int32).
    /// </summary>
    public void unitsStateFromBytes(MyBinaryReader bytes)
    {
        units_health.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--) units_health[(BarrackItemId)bytes.ReadUInt16()] = bytes.ReadInt32();
    }
}
