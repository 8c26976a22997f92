/// <summary>
/// A mission's stars, one to five.
/// </summary>
public enum MissionStarsTD : byte
{
    Zero, One, Two, Three, Four, Five
}
