/// <summary>
/// Byte-backed stat kinds, where marker aliases share values with real stats to mark group bounds:
/// main 0–6, additional 7–12, auras 13–17 and crit 18–19. UNIT_POWER (20) and NO_STAT (21) fall
/// outside FIRST_STAT..LAST_STAT.
/// </summary>
public enum StatsType : byte
{
	HEALTH = 0,
	FIRST_MAIN_STAT = 0,
	FIRST_STAT = 0,
	MANA = 1,
	DAMAGE = 2,
	ARMOR = 3,
	ACCURACY = 4,
	INITIATIVE = 5,
	MAGIC_ARMOR = 6,
	LAST_MAIN_STAT = 6,
	AGILITY = 7,
	FIRST_ADDITIONAL_STAT = 7,
	VAMP = 8,
	MANA_BURN = 9,
	BLADE_MAIL = 10,
	HEALTH_REGEN = 11,
	MANA_REGEN = 12,
	LAST_ADDITIONAL_STAT = 12,
	HEALTH_REGEN_AURA = 13,
	FIRST_AURAS_STAT = 13,
	MANA_REGEN_AURA = 14,
	DAMAGE_AURA = 15,
	ARMOR_AURA = 16,
	VAMP_AURA = 17,
	LAST_AURAS_STAT = 17,
	CRIT = 18,
	FIRST_CRIT_STAT = 18,
	CRIT_SIZE = 19,
	LAST_CRIT_STAT = 19,
	LAST_STAT = 19,
	UNIT_POWER = 20,
	NO_STAT = 21
}
