/*
 * Reads and edits the viewer's crusade through GlobalCache.p_viewer.crusade, with no copy of its
 * own. A hero with no entry in units_health counts as alive, and only a stored health of zero or
 * less marks it dead.
 */
using System;

/// <summary>
/// The crusade's rules: a hero without health left is dead for the crusade and stays out of its brigade.
/// </summary>
public static class CrusadeModel
{
    static Crusade crusade { get { return GlobalCache.p_viewer.crusade; } }

    public static bool isUnitStateAlive(BarrackItemId barrack_item_id)
    {
        int health;
        // A missing id short-circuits to true, so only recorded heroes can be dead: a health of 30
        // is alive, while 0 or -5 is dead.
        return !crusade.units_health.TryGetValue(barrack_item_id, out health) || health > 0;
    }

    public static bool isUnitStateAlive(UnitHero uh) { return isUnitStateAlive(uh.barrack_item_id); }

    public static void deleteDeadUhsFromBrigade()
    {
        BarrackItemId[] ids = crusade.player_brigade.asArray();
        // Dead slots become NO_HERO_ID in place, keeping each slot's position, and the whole array
        // is then written back.
        for (int i = 0; i < ids.Length; ++i)
            if (!isUnitStateAlive(ids[i])) ids[i] = BarrackItemId.NO_HERO_ID;
        crusade.player_brigade.setBrigade(ids);
    }

    public static bool hasAnyAliveUhInBrigade()
    {
        return Array.Exists(crusade.player_brigade.asArray(), id => id != BarrackItemId.NO_HERO_ID && isUnitStateAlive(id));
    }

    public static bool setCrusadeBrigade(BrigadeSet brigade_set)
    {
        // The local brigade is set before the server call and is kept even when that call returns
        // false.
        crusade.player_brigade.setBrigade(brigade_set);
        return ServerCrusade.setCrusadeBrigade(brigade_set);
    }

    public static bool startCrusadeBattle() { return ServerCrusade.startCrusadeBattle(); }

    public static byte lastCrusadeMissionId() { return crusade.won_count; }
}
