/// <summary>
/// The hero screen's animation times (seconds) and angles.
/// </summary>
public class CharEditAnimateConst
{
    /// <summary>
    /// The one shared instance. The values are instance fields, so they are read, and can be
    /// changed, through it.
    /// </summary>
    public static CharEditAnimateConst instance = new CharEditAnimateConst();

    public float animate_time_stats_up_by_rune = 0.6f;
    public float animate_time_stats_up_by_soul = 0.6f;
    public float animate_time_skill_up = 0.5f;
    public float animate_time_active_skills_up = 0.3f;
    public float animate_time_rotation_hero_at_change_hero = 0.3f;
    /// <summary>
    /// An angle, not a time, unlike the fields around it.
    /// </summary>
    public float delta_Y_rotation_hero_at_change_hero = 60f;
    public float interval_appearance_of_objects_at_change_tabs = 0.1f;
}
