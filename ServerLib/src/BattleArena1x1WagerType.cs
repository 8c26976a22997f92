/// <summary>
/// Byte-sized wager kinds for one-on-one arena battles, with zero meaning no wager.
/// </summary>
public enum BattleArena1x1WagerType : byte {
    A1X1_NONE = 0,
    A1X1_RATE = 1,
    A1X1_GOLD = 2,
    A1X1_CRYSTALS = 3
}
