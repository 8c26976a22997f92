/// <summary>
/// Holds six unsigned 16-bit bonus stats. They can be loaded from a binary reader in either a
/// tagged compact form or a fixed full form. They can be added together or scaled by a factor. They
/// can also be read or written one at a time by StatsType, with getStat and setStat mapping each
/// enum value to its field.
/// </summary>
public class AdditionalStats : IStats
{
    public ushort agility;
    
    public ushort vamp;
    
    public ushort mana_burn;
    
    public ushort blade_mail;
    
    public ushort hregen;
    
    public ushort mregen;

    /// <summary>
    /// Reads a count byte followed by that many pairs of a tag byte (0 to 5, matching the field
    /// order) and a ushort value. For example, the bytes 2, 1, [5], 4, [3] set vamp to 5 and hregen
    /// to 3. Fields whose tag is absent keep their previous values.
    /// </summary>
    public void fromBytesCompact(MyBinaryReader bytes)
    {
        byte count = bytes.ReadByte();
        for (byte index = 0; index < count; index++)
        {
            switch (bytes.ReadByte())
            {
                case 0:
                    this.agility = bytes.ReadUInt16();
                    break;
                case 1:
                    this.vamp = bytes.ReadUInt16();
                    break;
                case 2:
                    this.mana_burn = bytes.ReadUInt16();
                    break;
                case 3:
                    this.blade_mail = bytes.ReadUInt16();
                    break;
                case 4:
                    this.hregen = bytes.ReadUInt16();
                    break;
                case 5:
                    this.mregen = bytes.ReadUInt16();
                    break;
            }
        }
    }
    
    /// <summary>
    /// The full form has no count or tags: six ushorts in fixed field order, 12 bytes in all,
    /// overwriting every field.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        this.agility = bytes.ReadUInt16();
        this.vamp = bytes.ReadUInt16();
        this.mana_burn = bytes.ReadUInt16();
        this.blade_mail = bytes.ReadUInt16();
        this.hregen = bytes.ReadUInt16();
        this.mregen = bytes.ReadUInt16();
    }

    /// <summary>
    /// Each sum is cast back to ushort, so totals above 65535 wrap around; for example, 65535 + 2
    /// gives 1.
    /// </summary>
    public static AdditionalStats operator +(AdditionalStats as1, AdditionalStats as2)
    {
        return new AdditionalStats()
        {
            agility = (ushort)(as1.agility + as2.agility),
            vamp = (ushort)(as1.vamp + as2.vamp),
            mana_burn = (ushort)(as1.mana_burn + as2.mana_burn),
            blade_mail = (ushort)(as1.blade_mail + as2.blade_mail),
            hregen = (ushort)(as1.hregen + as2.hregen),
            mregen = (ushort)(as1.mregen + as2.mregen)
        };
    }

    /// <summary>
    /// Each product is cast to ushort, which drops the fraction; for example, 7 * 1.5 = 10.5
    /// becomes 10.
    /// </summary>
    public static AdditionalStats operator *(AdditionalStats stats, double dd)
    {
        return new AdditionalStats()
        {
            agility = (ushort)(stats.agility * dd),
            vamp = (ushort)(stats.vamp * dd),
            mana_burn = (ushort)(stats.mana_burn * dd),
            blade_mail = (ushort)(stats.blade_mail * dd),
            hregen = (ushort)(stats.hregen * dd),
            mregen = (ushort)(stats.mregen * dd)
        };
    }

    /// <summary>
    /// Together with lastStat, this names AGILITY and MANA_REGEN as the first and last stat types
    /// this class reports.
    /// </summary>
    public StatsType firstStat
    {
        get { return StatsType.AGILITY; }
    }

    public StatsType lastStat
    {
        get { return StatsType.MANA_REGEN; }
    }

    /// <summary>
    /// Any stat type not handled here reads as 0.
    /// </summary>
    public int getStat(StatsType stat_type)
    {
        switch (stat_type)
        {
            case StatsType.AGILITY:
                return this.agility;
            case StatsType.VAMP:
                return this.vamp;
            case StatsType.MANA_BURN:
                return this.mana_burn;
            case StatsType.BLADE_MAIL:
                return this.blade_mail;
            case StatsType.HEALTH_REGEN:
                return this.hregen;
            case StatsType.MANA_REGEN:
                return this.mregen;
            default:
                return 0;
        }
    }
    
    public void setStat(StatsType stat_type, int value)
    {
        // Keeps only the low 16 bits; for example, 70000 becomes 4464 and -1 becomes 65535. Stat
        // types not listed below are ignored.
        ushort statValue = (ushort)value;
        switch (stat_type)
        {
            case StatsType.AGILITY:
                this.agility = statValue;
                break;
            case StatsType.VAMP:
                this.vamp = statValue;
                break;
            case StatsType.MANA_BURN:
                this.mana_burn = statValue;
                break;
            case StatsType.BLADE_MAIL:
                this.blade_mail = statValue;
                break;
            case StatsType.HEALTH_REGEN:
                this.hregen = statValue;
                break;
            case StatsType.MANA_REGEN:
                this.mregen = statValue;
                break;
        }
    }

}
