/*
 * Sends the two boss requests without data and answers prize questions from the shared tables in
 * Bosses. A win count matches a tier only when it equals a table entry exactly.
 */
using System;

/// <summary>
/// The boss fights' rules and requests.
/// </summary>
public static class BossesModel
{
    public static bool startBossBattle() { return Send.call_nodata(CommandFromClient.START_BOSS_BATTLE); }
    public static bool bossesPrizeRequest() { return Send.call_nodata(CommandFromClient.BOSSES_PRIZE_REQUEST); }

    /// <summary>
    /// A prize tier is reached at exactly its number of wins.
    /// </summary>
    public static bool isPrizeBoss(byte bosses_won_count) { return Array.IndexOf(Bosses.BOSSES_FIGHTS_COUNTS, bosses_won_count) >= 0; }

    public static int getAwardValue(byte bosses_won_count)
    {
        int idx = Array.IndexOf(Bosses.BOSSES_FIGHTS_COUNTS, bosses_won_count);
        // A count between tiers, such as 4 when the tiers are 3 and 5, finds no index and gives 0.
        return idx < 0 ? 0 : Bosses.BOSSES_CRYSTAL_PRIZES[idx];
    }

    public static bool isLastMission(byte bosses_won_count)
    {
        // An empty table, before the prizes are read, gives false instead of indexing past the
        // end.
        return Bosses.BOSSES_FIGHTS_COUNTS.Length > 0 && bosses_won_count == Bosses.BOSSES_FIGHTS_COUNTS[Bosses.BOSSES_FIGHTS_COUNTS.Length - 1];
    }

    public static bool canGetBossPrize()
    {
        Bosses bosses = GlobalCache.p_viewer.bosses;
        return isPrizeBoss(bosses.bosses_won_count) && !bosses.isPrizeGotDelay() && !bosses.gotMaxBossesPrizeToday();
    }
}
