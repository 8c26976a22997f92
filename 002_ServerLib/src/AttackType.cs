/// <summary>
/// How a unit attacks; a byte of its battle properties.
/// </summary>
public enum AttackType : byte
{
    ATTACK_TYPE_HEALING = 1,
}
