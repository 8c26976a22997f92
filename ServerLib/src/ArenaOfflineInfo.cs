/// <summary>
/// The viewer's offline arena: free battles, who won over the viewer, the place in the top.
/// </summary>
public class ArenaOfflineInfo
{
    public ArenaOfflineFreeInfo free_info = new ArenaOfflineFreeInfo();
    public WonYouList won_you_list = new WonYouList();
    public PlaceInTop place_in_top = new PlaceInTop();
}
