/// <summary>
/// Nine values, 0 to 8: down, middle and upper rows, each ordered left, right, center.
/// </summary>
public enum AnchorType
{
	DownLeft,
	DownRight,
	DownCenter,
	MiddleLeft,
	MiddleRight,
	MiddleCenter,
	UpperLeft,
	UpperRight,
	UpperCenter
}
