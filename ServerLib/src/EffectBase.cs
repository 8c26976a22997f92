/// <summary>
/// An effect on a battle unit and the hits it lasts.
/// </summary>
public class EffectBase
{
    public EffectId effect_id;
    public byte duration;
}
