using UnityEngine;

/// <summary>
/// Marks the root of a character's meshes.
/// </summary>
public class CharacterAnimCoef : MonoBehaviour
{
}
