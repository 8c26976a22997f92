/// <summary>
/// The hero screen's animations: the skills' and the block on taps while a skill goes up.
/// </summary>
public class CharEditAnimator
{
    public SkillsAnimatorUI skills_animator;
    public bool is_blocked_for_skill_up;

    public void setBlockForSkillUpAnimation(bool is_blocked)
    {
        is_blocked_for_skill_up = is_blocked;
    }
}
