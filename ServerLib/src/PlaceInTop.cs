/// <summary>
/// Keeps the current and best offline-arena places read from the stream, plus snapshots taken by
/// the update methods. The comparisons treat a lower number as a better place and report false
/// while a snapshot is still 0, so a snapshot must be taken before new bytes arrive for a change to
/// show.
/// </summary>
public class PlaceInTop
{
    public int place_in_arena_offline;
    public int best_place_in_arena_offline;

    private int last_best_place_in_arena_offline;
    private int last_cur_place_in_arena_offline;

    public PlaceInTop()
    {
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        place_in_arena_offline      = bytes.ReadInt32();
        best_place_in_arena_offline = bytes.ReadInt32();
    }

    public void updatePrevBestPlaceInArenaOffline()
    {
        last_best_place_in_arena_offline = best_place_in_arena_offline;
    }

    public void updatePrevCurPlaceInArenaOffline()
    {
        last_cur_place_in_arena_offline = place_in_arena_offline;
    }

    public bool isBestPlaceBetterThanPrev()
    {
        // Example: snapshot 10 and new best 7 gives true.
        return last_best_place_in_arena_offline != 0 &&
                last_best_place_in_arena_offline > best_place_in_arena_offline;
    }

    public bool isCurPlaceWorseThanPrev()
    {
        return last_cur_place_in_arena_offline != 0 &&
            last_cur_place_in_arena_offline < place_in_arena_offline;
    }

    public bool isCurPlaceBetterThanPrev()
    {
        return last_cur_place_in_arena_offline != 0 &&
            last_cur_place_in_arena_offline > place_in_arena_offline;
    }
}
