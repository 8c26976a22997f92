/// <summary>
/// Holds an entry count, a fixed array of eight WonYouOne records and a reflected-attacks counter,
/// all filled by fromBytes. The parse methods refresh only the count or only the counter.
/// checkArenaOfflineChanged is true when either value is non-zero.
/// </summary>
public class WonYouList
{
    private const byte MAX_WYL_COUNT = 8;

    public byte wyo_cnt;
    public WonYouOne[] wyo = new WonYouOne[MAX_WYL_COUNT];
    public byte reflected_attacks;

    public WonYouList()
    {
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        wyo_cnt = bytes.ReadByte ();
        // Always reads all eight records, whatever wyo_cnt says, reusing existing objects and
        // creating missing ones.
        for (byte i = 0; i < WonYouList.MAX_WYL_COUNT; ++i)
        {
            if (wyo[i] == null)
            {
               wyo[i] = new WonYouOne ();
            }
            wyo[i].fromBytes (bytes);
        }

        reflected_attacks = bytes.ReadByte();
    }

    public void parseReflectedAttacks(MyBinaryReader bytes)
    {
        reflected_attacks = bytes.ReadByte();
    }

    public byte reflectedAttackReward
    {
        get {
            return reflected_attacks;
        }
    }

    public void resetReflectedAttacks()
    {
        reflected_attacks = 0;
    }

    public void parseWonYouCount(MyBinaryReader bytes)
    {
        wyo_cnt = bytes.ReadByte ();
    }

    /// <summary>
    /// Only the count is cleared; the records stay in place.
    /// </summary>
    public void clearWonYouList()
    {
        wyo_cnt = 0;
    }


    public bool checkArenaOfflineChanged()
    {
        return reflected_attacks > 0 || wyo_cnt > 0;
    }
}
