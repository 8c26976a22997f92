/// <summary>
/// Hero sound moments from prepare through attack phases to celebrate, damage and death.
/// </summary>
public enum HeroesSoundStates
{
    prepare,
    attack_start,
    attack_start_fly,
    attack_hit,
    attack_crit,
    celebrate,
    damage,
    death
}
