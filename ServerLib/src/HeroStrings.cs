/// <summary>
/// A hero's name and description.
/// </summary>
public static class HeroStrings
{
    public static InfoStrings getHeroInfo(BarrackItemId barrack_item_id)
    {
        return new InfoStrings { name = barrack_item_id.ToString(), descr = string.Format(CharEditS.HERO_DESCR, barrack_item_id) };
    }
}
