/// <summary>
/// The hero screen's animations: the skills'; taps are not blocked while a skill goes up.
/// </summary>
public class CharEditAnimator
{
    public SkillsAnimatorUI skills_animator;

    public void setBlockForSkillUpAnimation(bool is_blocked)
    {
    }
}
