using UnityEngine;

/// <summary>
/// The root a UI particle effect plays at; there is no particle system here, so an effect is a log line.
/// </summary>
public class ParticleUIBase : MonoBehaviour
{
    public void despawnParticle()
    {
    }

    // An effect that plays for life_time seconds (0: until despawned).
    public void spawnParticle(ParticleUIIds particle_id, string sorting_layer_name, float life_time = 0f)
    {
        Dbg.logFormat("ParticleUIBase.spawnParticle( {0}, {1}, life_time {2} )   {3}", particle_id, sorting_layer_name, life_time, gameObject.name);
    }
}
