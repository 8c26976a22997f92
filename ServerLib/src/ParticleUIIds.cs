/// <summary>
/// The UI particle effects.
/// </summary>
public enum ParticleUIIds
{
    SPARK_WORKSHOP,
    COLOR_LEVEL_UP,
    INC_SKILL_LVL,
    RUNE_INSERT,
}
