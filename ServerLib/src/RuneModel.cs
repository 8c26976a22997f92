using System.Collections.Generic;

/// <summary>
/// Whether runes are at hand: held, or to be collected from the parts they are made of.
/// </summary>
public static class RuneModel
{
    /// <summary>
    /// used counts the runes already taken in this check; a rune made of parts counts as at hand
    /// when every part is.
    /// </summary>
    public static bool hasRuneCntOrCanBeCollectedCnt(Dictionary<RuneItemId, int> used, RuneItemId rune_item_id, int cnt, HumanPerson person)
    {
        if (rune_item_id == RuneItemId.NO_RUNEITEM_ID)
            return false;
        int have, taken;
        person.runes.TryGetValue(rune_item_id, out have);
        used.TryGetValue(rune_item_id, out taken);
        if (have - taken >= cnt)
        {
            used[rune_item_id] = taken + cnt;
            return true;
        }
        List<RuneItemId> parts = GlobalCache.getRuneItem(rune_item_id).reqs.getReqsAsList();
        if (parts.Count == 0)
            return false;
        for (int i = 0; i < cnt; i++)
            foreach (RuneItemId part in parts)
                if (!hasRuneCntOrCanBeCollectedCnt(used, part, 1, person))
                    return false;
        return true;
    }
}
