using UnityEngine;

/// <summary>
/// Marks an object whose static meshes are batched; headless there is nothing to batch.
/// </summary>
public class StaticBatchingHelper : MonoBehaviour
{
}
