/// <summary>
/// The viewer's post: prizes for tops and subscription bonuses waiting to be got.
/// </summary>
public static class PostModel
{
    public static bool hasAnyPosts()
    {
        return GlobalCache.p_viewer.prizes_for_top.Count > 0 || GlobalCache.p_viewer.subscription_bonus_days > 0;
    }
}
