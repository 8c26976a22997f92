/// <summary>
/// What the help hints can point at across the viewer's heroes.
/// </summary>
public static class HelpManagerCommon
{
    public static bool canInsertAnyRune()
    {
        return GlobalCache.p_viewer.units.Exists(u => UnitsModel.canRunesInsertCount(u) > 0);
    }

    public static bool canUpAnySkill(bool in_brigade, bool is_melee)
    {
        return GlobalCache.p_viewer.units.Exists(u => u.inBrigade == in_brigade && u.isMelee == is_melee && UnitsModel.canUnitBeUpgradedBySkills(u));
    }

    // The help of a mission not yet passed; none is written for any.
    public static string getHelpStringByMissionIdx(MissionId mission_id) { return null; }
}
