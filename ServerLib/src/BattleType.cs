/// <summary>
/// Byte-backed battle kinds; zero marks an unknown battle, the rest run one to seven.
/// </summary>
public enum BattleType : byte
{
	UNKNOWN_BATTLE = 0,

	MISSION_BATTLE  = 1,
	ARENA_OFFLINE_BATTLE  = 2,
	ARENA_REALTIME_BATTLE_1x1  = 3,
	ARENA_REALTIME_REQUEST_BATTLE = 4,
	TUTORIAL_BATTLE = 5,
	BOSS_BATTLE = 6,
	CRUSADE_BATTLE = 7
}
