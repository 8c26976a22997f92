/// <summary>
/// The runes' names and ranks.
/// </summary>
public static class ShopRuneInfoStrings
{
    public static RuneInfoStrings getRuneItemInfo(RuneItemId rune_item_id)
    {
        return new RuneInfoStrings { name = string.Format(DialogsS.RUNE_NAME, (int)rune_item_id), rank = string.Format(DialogsS.RUNE_RANK, GlobalCache.getRuneItem(rune_item_id).rune_type) };
    }
}
