using System.Collections.Generic;

/// <summary>
/// A battle unit's skills (a byte count, then each skill) and their cooldowns (a byte each).
/// </summary>
public class BattleSkillsContainer
{
    public List<BattleSkillBase> skills = new List<BattleSkillBase>();

    public void fromBytes(MyBinaryReader bytes)
    {
        skills.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--) { BattleSkillBase skill = new BattleSkillBase(); skill.fromBytes(bytes); skills.Add(skill); }
    }

    public void readCooldowns(MyBinaryReader bytes) { foreach (BattleSkillBase skill in skills) skill.cooldown = bytes.ReadByte(); }
    public void resetCooldowns(bool set_initial) { foreach (BattleSkillBase skill in skills) skill.cooldown = set_initial ? skill.skillItem.initial_cooldown : (byte)0; }
    public void decCooldowns() { foreach (BattleSkillBase skill in skills) if (skill.cooldown > 0) skill.cooldown--; }
}
