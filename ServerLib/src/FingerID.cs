/// <summary>
/// Pointer hints, zero meaning none, one the tutorial, then help spots and nickname.
/// </summary>
public enum FingerId
{
	NO_FINGER_ID			= 0,
	TUTORIAL				= 1,

	HELP_ROAD				= 2,
	HELP_NEXT_MISSION		= 3,
	HELP_HERO_INFO			= 4,
	HELP_WORKSHOP			= 5,
	HELP_BATTLE				= 6,
	NICKNAME                = 7
}
