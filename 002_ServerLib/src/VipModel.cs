/// <summary>
/// What the VIP levels allow.
/// </summary>
public static class VipModel
{
    /// <summary>
    /// The first purchase of skill points a day needs no VIP; each more needs one VIP level.
    /// </summary>
    public static byte vipLevelFor_MaxSkillPointsPurchasesPerDay(int purchases)
    {
        return (byte)(purchases - 1);
    }
}
