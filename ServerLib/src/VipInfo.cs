/// <summary>
/// The viewer's VIP level.
/// </summary>
public class VipInfo
{
    public byte vip_level;

    // The VIP points (THE_VIP) and the chests the level allows a day.
    public int vip_points;

    public int maxCrystalChestsPerDay() { return VipModel.crystal_chests_per_day[vip_level]; }
    public int maxGemChestsPerDay() { return VipModel.gem_chests_per_day[vip_level]; }
}
