using System.Collections.Generic;

/// <summary>
/// The effects on a battle unit: a byte count of effects (Int16 id, byte duration), then what they
/// do as flag bits (UInt16), the magic block (Int16), the poison time, the orb, the last orb and
/// its duration (bytes).
/// </summary>
public class BattleUnitEffectsContainer
{
    const ushort TIME_STOP = 0x01, ASTRAL = 0x02, MAGIC_PROTECTION = 0x04, MAGIC_IMMUNITY = 0x08,
                 NO_PHYSIC_MAKE = 0x10, NO_PHYSIC_RECEIVE = 0x20, NO_INC_HEALTH = 0x40;

    readonly List<EffectBase> effects = new List<EffectBase>();
    ushort flags;
    public short noMagicUse;
    public byte poisonTimeRemains;
    public ORB_EFFECTS getOrb;
    public ORB_EFFECTS getLastOrb;
    public byte orbDuration;

    public void fromBytes(MyBinaryReader bytes)
    {
        effects.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--)
            effects.Add(new EffectBase { effect_id = (EffectId)bytes.ReadInt16(), duration = bytes.ReadByte() });
        flags = bytes.ReadUInt16();
        noMagicUse = bytes.ReadInt16();
        poisonTimeRemains = bytes.ReadByte();
        getOrb = (ORB_EFFECTS)bytes.ReadByte();
        getLastOrb = (ORB_EFFECTS)bytes.ReadByte();
        orbDuration = bytes.ReadByte();
    }

    public List<EffectBase> getAllEffects() { return effects; }
    public bool hasTimeStopEffect { get { return (flags & TIME_STOP) != 0; } }
    public bool inAstral { get { return (flags & ASTRAL) != 0; } }
    public bool hasActiveMagicProtectionBySkill { get { return (flags & MAGIC_PROTECTION) != 0; } }
    public bool totalMagicImmunity { get { return (flags & MAGIC_IMMUNITY) != 0; } }
    public bool noPhysicDamageMake { get { return (flags & NO_PHYSIC_MAKE) != 0; } }
    public bool noPhysicDamageReceive { get { return (flags & NO_PHYSIC_RECEIVE) != 0; } }
    public bool noIncHealth { get { return (flags & NO_INC_HEALTH) != 0; } }
}
