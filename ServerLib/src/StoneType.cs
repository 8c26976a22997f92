/// <summary>
/// Byte-backed stone types 0 through 7, with STONE_TYPE_UNKNOWN set apart at 255, the byte maximum.
/// </summary>
public enum StoneType : byte
{
	STONE_TYPE_0,
	STONE_TYPE_1,
	STONE_TYPE_2,
	STONE_TYPE_3,
	STONE_TYPE_4,
	STONE_TYPE_5,
	STONE_TYPE_6,
	STONE_TYPE_7,
	STONE_TYPE_UNKNOWN = 255
}
