/// <summary>
/// The orb a battle unit holds.
/// </summary>
public enum ORB_EFFECTS : byte
{
    NO_ORB
}
