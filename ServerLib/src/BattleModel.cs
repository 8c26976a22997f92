/// <summary>
/// The battle's rules that the hero screen shares.
/// </summary>
public static class BattleModel
{
    public static TeamIdx viewer_team_idx;
    public static bool joining_battle;

    /// <summary>
    /// Crit size is stored in hundredths of the hit: 150 is x1.5.
    /// </summary>
    public static float getRealCritSize(ushort crit_size)
    {
        return crit_size / 100f;
    }

    public static bool isInViewerTeam(TeamIdx team_idx)
    {
        return team_idx == viewer_team_idx;
    }

    public static bool setAutobattle(bool is_auto)
    {
        return ServerBattle.setAutobattle(is_auto);
    }

    /// <summary>
    /// The battle server the main server named (BATTLE_BASE_INFO) is connected: the client says who it
    /// is, and the battle is then described.
    /// </summary>
    public static void onBattleConnected()
    {
        if (joining_battle)
        {
            joining_battle = false;
            ServerBattle.sendBattleServerHandshake();
        }
    }
}
