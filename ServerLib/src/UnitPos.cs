/// <summary>
/// A unit's place in a brigade of five.
/// </summary>
public enum UnitPos : sbyte
{
    POS_N1 = 0,
    POS_N2,
    POS_N3,
    POS_N4,
    POS_N5,
}
