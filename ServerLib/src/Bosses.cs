using System;

/// <summary>
/// The viewer's boss fights (BOSSES_INFO) and the prize table (BOSSES_PRIZE, BOSSES_PRIZE_LIMIT):
/// a prize is got after a number of wins, then the next one waits a delay.
/// </summary>
public class Bosses
{
    public static byte[] BOSSES_FIGHTS_COUNTS = new byte[0];
    public static int[] BOSSES_CRYSTAL_PRIZES = new int[0];
    public static int[] BOSSES_GOLD_PRIZES = new int[0];
    public static byte BOSSES_PRIZES_PER_DAY;

    public byte bosses_won_count;
    public byte prizes_got_today;
    public ulong next_prize_time;

    /// <summary>
    /// Wins (byte), prizes got today (byte), the time the prize delay ends (UInt64, MyTime.curTime units).
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        bosses_won_count = bytes.ReadByte();
        prizes_got_today = bytes.ReadByte();
        next_prize_time = bytes.ReadUInt64();
    }

    /// <summary>
    /// A byte count, then each tier's wins (byte), crystals and gold (Int32).
    /// </summary>
    public static void prizesFromBytes(MyBinaryReader bytes)
    {
        int cnt = bytes.ReadByte();
        BOSSES_FIGHTS_COUNTS = new byte[cnt];
        BOSSES_CRYSTAL_PRIZES = new int[cnt];
        BOSSES_GOLD_PRIZES = new int[cnt];
        for (int i = 0; i < cnt; i++)
        {
            BOSSES_FIGHTS_COUNTS[i] = bytes.ReadByte();
            BOSSES_CRYSTAL_PRIZES[i] = bytes.ReadInt32();
            BOSSES_GOLD_PRIZES[i] = bytes.ReadInt32();
        }
    }

    public bool gotMaxBossesPrizeToday() { return prizes_got_today >= BOSSES_PRIZES_PER_DAY; }
    public bool isPrizeGotDelay() { return MyTime.curTime < next_prize_time; }
    public TimeSpan timeSpanToNextBossFight() { return TimeSpan.FromSeconds(MyTime.secondsFromCurTimeToNextCurTime(next_prize_time)); }
}
