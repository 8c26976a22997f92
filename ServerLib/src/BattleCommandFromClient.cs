/// <summary>
/// Ushort opcodes for client battle messages, grouped in ranges: setup at 501–502, in-battle
/// actions 520–535 and tutorial controls 550–552.
/// </summary>
public enum BattleCommandFromClient : ushort {
    BSERVER_HANDSHAKE = 501,
    CLIENT_IS_READY_FOR_BATTLE = 502,
    BATTLE_MAKE_HIT = 520,
    BATTLE_USE_SKILL = 522,
    HIT_ANIMATION_ENDED = 523,
    BATTLE_SURRENDER = 530,
    BATTLE_ESCAPE = 531,
    BATTLE_FAST_END = 532,
    BATTLE_FAST_WIN_DEV = 533,
    SET_AUTOBATTLE = 534,
    SET_PAUSE = 535,

    TUTORIAL_MAKE_CUR_UNIT_HIT = 550,
    TUTORIAL_USE_CUR_UNIT_SKILL = 551,
    TERMINATE_TUTORIAL_BATTLE = 552
}
