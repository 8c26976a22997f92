/// <summary>
/// The viewer's units.
/// </summary>
public static class UnitsModel
{
    public static bool canImproveUnitsByRunesOrSouls()
    {
        return false;
    }

    public static bool canImproveBrigadeUnitsByRunesOrSouls()
    {
        return false;
    }
}
