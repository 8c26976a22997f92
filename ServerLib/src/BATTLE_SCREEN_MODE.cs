/// <summary>
/// Names two battle screen selection modes, hit and magic, numbered 0 and 1 implicitly.
/// </summary>
public enum BATTLE_SCREEN_MODE {
    MODE_SELECT_HIT,
    MODE_SELECT_MAGIC,
}
