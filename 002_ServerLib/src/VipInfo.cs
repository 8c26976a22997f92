/// <summary>
/// The viewer's VIP level.
/// </summary>
public class VipInfo
{
    public byte vip_level;
}
