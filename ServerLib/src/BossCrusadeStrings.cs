/// <summary>
/// Texts of the boss fights and the crusade.
/// </summary>
public static class BossCrusadeStrings
{
    /// <summary>
    /// The prize of a number of wins, or nothing when it is no prize tier.
    /// </summary>
    public static string getAwardString(byte bosses_won_count)
    {
        if (!BossesModel.isPrizeBoss(bosses_won_count))
            return string.Empty;
        return string.Format(DialogsS.BOSS_AWARD, BossesModel.getAwardValue(bosses_won_count));
    }
}
