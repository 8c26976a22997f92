/*
 * Stores five aura stats as unsigned 16-bit values, fills them from a binary stream in a compact
 * or a full layout, scales them, and reads or writes each by StatsType. The range firstStat to
 * lastStat names the stats covered.
 */
using UnityEngine;

public class Auras: IStats
{
	public ushort hregen_aura, mregen_aura, damage_aura, armor_aura, vamp_aura;

	public Auras() { }


	public void fromBytesCompact(MyBinaryReader bytes)
	{
		// The first byte gives the entry count. Each entry is a one-byte index from 0 to 4
		// followed by a ushort. Fields not listed keep their current values.
		for (byte i = bytes.ReadByte(), j = 0; j < i; j++)
			switch (bytes.ReadByte ()) {
				case 0:
					hregen_aura = bytes.ReadUInt16();
					break;
				case 1:
					mregen_aura = bytes.ReadUInt16();
					break;
				case 2:
					damage_aura = bytes.ReadUInt16();
					break;
				case 3:
					armor_aura = bytes.ReadUInt16();
					break;
				case 4:
					vamp_aura = bytes.ReadUInt16();
					break;
			}
	}

	/// <summary>
	/// Reads all five values in field order with no count prefix.
	/// </summary>
	public void fromBytes(MyBinaryReader bytes)
	{
		hregen_aura = bytes.ReadUInt16();
		mregen_aura = bytes.ReadUInt16();
		damage_aura = bytes.ReadUInt16();
		armor_aura = bytes.ReadUInt16();
		vamp_aura = bytes.ReadUInt16();
	}


	/// <summary>
	/// Each product is truncated toward zero, so 7 scaled by 1.5 gives 10.5, which becomes 10.
	/// </summary>
	public static Auras operator *(Auras auras, double dd)
	{
		return new Auras
        {
			hregen_aura = (ushort)(auras.hregen_aura * dd),
			mregen_aura = (ushort)(auras.mregen_aura * dd),
			damage_aura = (ushort)(auras.damage_aura * dd),
			armor_aura = (ushort)(auras.armor_aura * dd),
			vamp_aura = (ushort)(auras.vamp_aura * dd),
		};
	}

	public StatsType firstStat{ get { return StatsType.HEALTH_REGEN_AURA; } }
	public StatsType lastStat{ get { return StatsType.VAMP_AURA; } }
	public int getStat(StatsType stat_type)
	{
		switch (stat_type) {
		case StatsType.HEALTH_REGEN_AURA:
			return hregen_aura;
		case StatsType.MANA_REGEN_AURA:
			return mregen_aura;
		case StatsType.DAMAGE_AURA:
			return damage_aura;
		case StatsType.ARMOR_AURA:
			return armor_aura;
		case StatsType.VAMP_AURA:
			return vamp_aura;
		}
		// Any stat type other than the five auras yields 0.
		return 0;
	}

	public void setStat(StatsType stat_type, int value)
	{
		// Only the low 16 bits are kept, so 70000 becomes 4464.
		ushort short_value = (ushort)value;
		switch (stat_type) {
		case StatsType.HEALTH_REGEN_AURA:
			hregen_aura = short_value;
			return;
		case StatsType.MANA_REGEN_AURA:
			mregen_aura = short_value;
			return;
		case StatsType.DAMAGE_AURA:
			damage_aura = short_value;
			return;
		case StatsType.ARMOR_AURA:
			armor_aura = short_value;
			return;
		case StatsType.VAMP_AURA:
			vamp_aura = short_value;
			return;
		}
	}
}
