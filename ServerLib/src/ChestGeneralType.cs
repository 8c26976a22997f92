/// <summary>
/// Three chest kinds, gold, crystal and gem, implicitly numbered zero to two.
/// </summary>
public enum ChestGeneralType
{
	CP_GOLD,
	CP_CRYSTAL,
	CP_GEM
}
