/// <summary>
/// Int-backed text gradient styles, numbered 0 (WHITE) through 9 (YELLOW_BLUE) in declaration
/// order.
/// </summary>
public enum TextGradient
{
	WHITE,
	GREEN,
	LIME,
	YELLOW,
	PURPLE,
	GRAY,
	WAX,
	RED,
	STROKE,
	YELLOW_BLUE
}
