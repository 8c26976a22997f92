/// <summary>
/// Byte-backed team index. TEAM_IDX_NONE is 0, so the real teams are 1 and 2.
/// </summary>
public enum TeamIdx : byte
{
	TEAM_IDX_NONE,
	TEAM_IDX_FIRST,
	TEAM_IDX_SECOND
}
