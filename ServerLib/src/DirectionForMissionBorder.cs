/// <summary>
/// Border directions, with none first so the default enum value means no direction.
/// </summary>
public enum DirectionForMissionBorder
{
	none,
	up,
	down,
	right,
	left
}
