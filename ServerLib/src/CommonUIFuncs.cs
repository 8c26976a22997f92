/// <summary>
/// Unit words shown after a count, e.g. "3 d."; one word per unit whatever the count.
/// </summary>
public static class CommonUIFuncs
{
    public static string daysTxt(int cnt)
    {
        return BaseS.DAYS;
    }

    public static string hoursTxt(int cnt)
    {
        return BaseS.HOURS;
    }

    public static string minutesTxt(int cnt)
    {
        return BaseS.MINUTES;
    }

    public static string secondsTxt(int cnt)
    {
        return BaseS.SECONDS;
    }

    public static string crystalsTxt(int cnt) { return BaseS.CRYSTALS; }
    // A price in dollars and a VIP level's name.
    public static string getBankUsdFormat(float usd)
    {
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "${0:0.00}", usd);
    }

    public static string vipLevel(byte vip_level)
    {
        return "VIP " + vip_level;
    }
}
