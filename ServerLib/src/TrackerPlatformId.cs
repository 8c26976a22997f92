/// <summary>
/// TPI_FIRST aliases TPI_UNKNOWN at 0. TPI_WEB then continues at 1, and TPI_LAST equals TPI_DESKTOP
/// at 5.
/// </summary>
public enum TrackerPlatformId : byte
{
	TPI_UNKNOWN,
	TPI_FIRST = 0,
	TPI_WEB,
	TPI_IOS,
	TPI_ANDROID,
	TPI_AMAZON,
	TPI_DESKTOP,
	TPI_LAST = 5
}
