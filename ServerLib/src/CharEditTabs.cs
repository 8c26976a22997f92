/// <summary>
/// Four character-edit tabs, implicitly numbered zero to three in declaration order.
/// </summary>
public enum CharEditTabs
{
	RUNES,
	SKILLS,
	INVENTORY,
	SOULS,
};
