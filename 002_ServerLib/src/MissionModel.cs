/// <summary>
/// The viewer's missions: the maps opened (AVALIABLE_MAPS_INFO).
/// </summary>
public static class MissionModel
{
    public static byte available_maps_count = 1;

    public static bool canOpenMoreThanOneMap()
    {
        return available_maps_count > 1;
    }
}
