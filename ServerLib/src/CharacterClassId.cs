/// <summary>
/// Byte-backed character classes, where zero means no class and three real classes follow.
/// </summary>
public enum CharacterClassId : byte
{
	CCI_NO_CLASS,
	CCI_WIZARD,
	CCI_TANK,
	CCI_DAMAGE_DEALER
}
