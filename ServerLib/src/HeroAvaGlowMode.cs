/// <summary>
/// Byte-backed avatar glow modes, NONE at zero, then states such as press or level up.
/// </summary>
public enum HeroAvaGlowMode : byte
{
	NONE,
	PRESS,
	BOUGHT,
	ATTAKER,	
	TARGET_HIT,
	TARGET_MAGIC_ENEMY,
	TARGET_MAGIC_ALLY,
	ASTRAL,
	LEVEL_UP
}
