/// <summary>
/// The UI particle effects.
/// </summary>
public enum ParticleUIIds
{
    SPARK_WORKSHOP,
}
