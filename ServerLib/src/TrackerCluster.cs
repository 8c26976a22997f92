/// <summary>
/// TC_WEB is the only distinct value, 0, so TC_FIRST and TC_LAST both alias it.
/// </summary>
public enum TrackerCluster : byte
{
	TC_WEB,
	TC_FIRST = 0,
	TC_LAST = 0
}
