/// <summary>
/// Holds a unit's battle traits read from four bytes: a bit mask of immunities over attack types,
/// the attack type, and flag bits that the properties test for range and multiple targets.
/// </summary>
public class BarrackItemBattleProperties
{
    private const byte IS_FAR = 1;
    
    private const byte IS_MULTIPLE = 2;
    
    private const byte IS_CLEVER = 4;
    
    public short immunities;
    
    public AttackType attack_type;
    
    public byte flags;

    public void fromBytes(MyBinaryReader bytes)
    {
        this.immunities = bytes.ReadInt16();
        this.attack_type = (AttackType)bytes.ReadByte();
        this.flags = bytes.ReadByte();
    }
    
    public System.Collections.Generic.List<AttackType> unitImmunities()
    {
        System.Collections.Generic.List<AttackType> result = new System.Collections.Generic.List<AttackType>();
        int shifted = 0;
        foreach (object attackTypeValue in System.Enum.GetValues(typeof(AttackType)))
        {
            // Bit n of immunities marks the attack type whose value is n: immunities 5 (binary
            // 101) gives the types valued 0 and 2.
            shifted = this.immunities >> (short)attackTypeValue;
            if ((shifted & 1) == 1)
            {
                result.Add((AttackType)attackTypeValue);
            }
        }
        return result;
    }

    public bool isHealer
    {
        get { return this.attack_type == AttackType.ATTACK_TYPE_HEALING; }
    }

    public bool isMelee
    {
        // A unit counts as melee whenever the far bit is clear, so flags 0 and flags 2 are both
        // melee.
        get { return (this.flags & IS_FAR) == 0; }
    }

    public bool isMultiple
    {
        get { return (this.flags & IS_MULTIPLE) != 0; }
    }

    public AttackType attackType
    {
        get { return this.attack_type; }
    }

}
