/// <summary>
/// Byte-backed task award kinds, numbered from TAT_BASE at 0 to TAT_CHANGE_OWNER_TICKETS at 13 in
/// declaration order.
/// </summary>
public enum TaskAwardType : byte
{
	TAT_BASE,
	TAT_GOLD,
	TAT_CRYSTAL,
	TAT_SHOPITEM,
	TAT_RUNEITEM,
	TAT_STONE,
	TAT_SOUL,
	TAT_EXP,
	TAT_HERO,
	TAT_POTION,
	TAT_INVICTUS_ARMOR_PART,
	TAT_DARK_ENERGY,
	TAT_RAID_TICKETS,
	TAT_CHANGE_OWNER_TICKETS
}
