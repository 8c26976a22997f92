// Stand-in for the game's server: the hero screen's part: the catalogue and the viewer's
// heroes, runes, souls, skill points, money and tutorial step, and the answers to its requests.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class ClientConnection
{
    partial void addHeroHandlers()
    {
        handlers[(int)CommandFromClient.INSERT_RUNES] = onInsertRunes;
        handlers[(int)CommandFromClient.COLOR_LEVEL_UP] = onColorLevelUp;
        handlers[(int)CommandFromClient.IMPROVE_SKILL] = onImproveSkill;
        handlers[(int)CommandFromClient.BUY_SKILL_POINTS] = onBuySkillPoints;
        handlers[(int)CommandFromClient.UP_PARAMS_BY_SOUL] = onUpParamsBySoul;
        handlers[(int)CommandFromClient.CHANGE_TUTORIAL_TASK] = onChangeTutorialTask;
    }

    HeroState hero { get { return Program.state.hero; } }

    partial void sendHeroData()
    {
        var data = new ByteArray();
        data.writeUnsignedShort((ushort)hero.skills.Count);
        foreach (var s in hero.skills)
        {
            data.writeUnsignedShort((ushort)s.id);
            data.writeShort(s.value);
            data.writeShort(0);
            data.writeByte(s.value_step);
            data.writeByte(0);
            data.writeByte(s.duration);
            data.writeByte(s.cooldown);
            data.writeByte(0);
            data.writeShort(s.mana);
            data.writeByte(s.using_type);
            data.writeByte(s.passive_subtype);
            data.writeByte(s.active_subtype);
            data.writeByte(s.flags);
        }
        data.writeUnsignedShort((ushort)hero.rune_items.Count);
        foreach (var r in hero.rune_items)
        {
            data.writeUnsignedShort((ushort)r.id);
            data.writeByte(r.type);
            data.writeUnsignedShort(r.req_level);
            data.writeInt(r.gold);
            writeCompact(data, r.stats, 0, 6);
            writeCompact(data, r.stats, 7, 12);
            for (int i = 0; i < 3; i++)
            {
                data.writeUnsignedShort(0);
                data.writeByte(0);
            }
        }
        data.writeUnsignedShort((ushort)hero.rune_sets.Count);
        foreach (var rs in hero.rune_sets)
        {
            data.writeShort(rs.id);
            for (int i = 0; i < 6; i++) data.writeUnsignedShort(i < rs.runes.Count ? rs.runes[i] : (ushort)0);
            data.writeByte(0);
        }
        data.writeUnsignedShort((ushort)hero.heroes.Count);
        foreach (var h in hero.heroes)
        {
            data.writeUnsignedShort((ushort)h.id);
            data.writeInt(h.gold);
            foreach (int v in h.stats) data.writeInt(v);
            foreach (int v in h.level_stats) data.writeInt(v);
            data.writeUnsignedInt(h.power);
            data.writeShort(0);
            data.writeByte(0);
            data.writeByte(h.flags);
            foreach (short id in h.rune_sets) data.writeShort(id);
            data.writeByte(1);
            data.writeByte(h.souls_for_buy);
        }
        data.writeByte((byte)hero.soul_values.Count);
        foreach (var sv in hero.soul_values)
        {
            data.writeByte(byte.Parse(sv.Key));
            data.writeUnsignedShort(sv.Value);
        }
        writeAwardLevels(data);
        send((ushort)CommandFromServer.ALL_STATIC_DATA, data);

        sendMoney();
        sendRunes();
        sendSouls();
        sendSkillPoints();
        var units = new ByteArray();
        units.writeByte((byte)hero.units.Count);
        foreach (var u in hero.units) writeUnit(units, u);
        send((ushort)CommandFromServer.USER_UNITS, units);
        sendTutorialTask();
    }

    // A count byte, then (index from first, ushort value) for the stats first..last present.
    static void writeCompact(ByteArray data, Dictionary<string, ushort> stats, int first, int last)
    {
        var present = stats.Where(kv => int.Parse(kv.Key) >= first && int.Parse(kv.Key) <= last).ToList();
        data.writeByte((byte)present.Count);
        foreach (var kv in present)
        {
            data.writeByte((byte)(int.Parse(kv.Key) - first));
            data.writeUnsignedShort(kv.Value);
        }
    }

    // Base (catalogue stats plus growth per level above the first, 10% more per colour level), plus
    // the inserted runes of the next colour level's set and the stats from souls; crit from the catalogue.
    ItemAllStats totalStats(UnitState u)
    {
        var h = hero.heroes.Find(x => x.id == u.hero);
        var total = new ItemAllStats();
        double coef = 1 + u.color / 10.0;
        for (int i = 0; i < 7; i++) total.setStat((StatsType)i, (int)((h.stats[i] + h.level_stats[i] * (u.level - 1)) * coef) + u.souls[i]);
        var set = runeSet(u);
        for (int idx = 0; idx < set.runes.Count; idx++)
        {
            if ((u.runes >> idx & 1) == 0) continue;
            foreach (var kv in hero.rune_items.Find(r => r.id == set.runes[idx]).stats)
                total.setStat((StatsType)int.Parse(kv.Key), total.getStat((StatsType)int.Parse(kv.Key)) + kv.Value);
        }
        total.crit_info.crit_size = h.crit[0];
        total.crit_info.crit_possibility = h.crit[1];
        return total;
    }

    // The set of runes for the unit's next colour level.
    RuneSetState runeSet(UnitState u) { return hero.rune_sets.Find(rs => rs.id == hero.heroes.Find(x => x.id == u.hero).rune_sets[Math.Min((int)u.color, 9)]); }

    static ulong power(ItemAllStats total)
    {
        ulong sum = 0;
        for (int i = 0; i < 7; i++) sum += (ulong)total.getStat((StatsType)i);
        return sum / 10;
    }

    // The compact layout: each block's count byte, then (index, ushort value) for every value.
    void writeUnit(ByteArray data, UnitState u)
    {
        data.writeInt(u.id);
        data.writeUnsignedShort((ushort)u.hero);
        data.writeSignedByte(u.pos);
        data.writeUnsignedLong(Program.state.viewer.id);
        data.writeShort(u.level);
        data.writeByte(u.color);
        data.writeByte(u.runes);
        var total = totalStats(u);
        data.writeUnsignedLong(power(total));
        foreach (var block in new[] { new[] { 0, 6 }, new[] { 7, 12 }, new[] { 13, 17 } })
        {
            data.writeByte((byte)(block[1] - block[0] + 1));
            for (int i = block[0]; i <= block[1]; i++)
            {
                data.writeByte((byte)(i - block[0]));
                data.writeUnsignedShort((ushort)total.getStat((StatsType)i));
            }
        }
        data.writeByte(2);
        data.writeByte(0);
        data.writeUnsignedShort(total.crit_info.crit_size);
        data.writeByte(1);
        data.writeUnsignedShort(total.crit_info.crit_possibility);
        data.writeByte(7);
        for (int i = 0; i < 7; i++)
        {
            data.writeByte((byte)i);
            data.writeUnsignedShort((ushort)u.souls[i]);
        }
        data.writeByte((byte)u.skills.Count);
        foreach (var s in u.skills)
        {
            data.writeUnsignedShort((ushort)s.id);
            data.writeShort(s.level);
        }
    }

    // The full layout: main stats as ints, then the other blocks' ushorts, then the power.
    void sendUnitStats(UnitState u)
    {
        var data = new ByteArray();
        data.writeInt(u.id);
        writeFullStats(data, totalStats(u));
        send((ushort)CommandFromServer.UNIT_STATS, data);
    }

    // The full stats layout: the main stats as Int32, the others as UInt16, crit size and chance, power.
    static void writeFullStats(ByteArray data, ItemAllStats total)
    {
        for (int i = 0; i <= 6; i++) data.writeInt(total.getStat((StatsType)i));
        for (int i = 7; i <= 17; i++) data.writeUnsignedShort((ushort)total.getStat((StatsType)i));
        data.writeUnsignedShort(total.crit_info.crit_size);
        data.writeUnsignedShort(total.crit_info.crit_possibility);
        data.writeUnsignedLong(power(total));
    }

    void sendUnit(UnitState u)
    {
        var data = new ByteArray();
        writeUnit(data, u);
        send((ushort)CommandFromServer.VIEWER_UNIT, data);
    }

    void sendMoney()
    {
        var data = new ByteArray();
        data.writeLong(Program.state.viewer.gold);
        data.writeLong(Program.state.viewer.crystals);
        send((ushort)CommandFromServer.THE_MONEY, data);
    }

    void sendRunes()
    {
        var data = new ByteArray();
        data.writeUnsignedShort((ushort)hero.runes.Count);
        foreach (var r in hero.runes)
        {
            data.writeUnsignedShort(ushort.Parse(r.Key));
            data.writeInt(r.Value);
        }
        send((ushort)CommandFromServer.USER_RUNES, data);
    }

    void sendSouls()
    {
        var data = new ByteArray();
        data.writeByte((byte)hero.souls.Count);
        foreach (var s in hero.souls)
        {
            data.writeUnsignedShort(ushort.Parse(s.Key));
            data.writeShort(s.Value);
        }
        send((ushort)CommandFromServer.ALL_SOULS, data);
    }

    void sendSkillPoints()
    {
        var data = new ByteArray();
        data.writeShort(hero.skill_points);
        send((ushort)CommandFromServer.SKILL_POINTS_INFO, data);
    }

    void sendTutorialTask()
    {
        var data = new ByteArray();
        data.writeByte(hero.tutorial_task);
        send((ushort)CommandFromServer.TUTORIAL_TASK, data);
    }

    UnitState findUnit(MyBinaryReader reader)
    {
        int id = reader.ReadInt32();
        return hero.units.Find(u => u.id == id);
    }

    // Body: Int32 unit, byte count, count slot indices. Each slot's rune is taken from the viewer's.
    void onInsertRunes(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        var u = findUnit(reader);
        var set = runeSet(u);
        var inserted = new List<byte>();
        for (int n = reader.ReadByte(); n > 0; n--)
        {
            byte idx = reader.ReadByte();
            string rune = set.runes[idx].ToString();
            if ((u.runes >> idx & 1) == 1 || !hero.runes.ContainsKey(rune) || hero.runes[rune] <= 0) continue;
            hero.runes[rune]--;
            u.runes |= (byte)(1 << idx);
            inserted.Add(idx);
        }
        sendRunes();
        sendUnitStats(u);
        foreach (byte idx in inserted)
        {
            var data = new ByteArray();
            data.writeInt(u.id);
            data.writeByte(idx);
            send((ushort)CommandFromServer.RUNE_IS_INSERTED, data);
        }
    }

    // Body: Int32 unit. The level goes up once every rune of the set is in.
    void onColorLevelUp(byte[] body)
    {
        var u = findUnit(new MyBinaryReader(body));
        var set = runeSet(u);
        if (u.runes != (1 << set.runes.Count) - 1) return;
        u.color++;
        u.runes = 0;
        var data = new ByteArray();
        data.writeInt(u.id);
        data.writeByte(u.color);
        send((ushort)CommandFromServer.COLOR_LEVEL_WAS_UP, data);
        sendUnit(u);
    }

    // Body: Int32 unit, Int16 skill. The cost is SkillItem.improveCost of the current level.
    void onImproveSkill(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        var u = findUnit(reader);
        short id = reader.ReadInt16();
        var skill = u.skills.Find(s => s.id == id);
        int cost = new SkillItem().improveCost(skill.level);
        if (hero.skill_points <= 0 || Program.state.viewer.gold < cost || skill.level >= u.level) return;
        Program.state.viewer.gold -= cost;
        hero.skill_points--;
        skill.level++;
        sendMoney();
        sendSkillPoints();
        sendUnit(u);
    }

    // The points cost the state file's price in crystals; short of it nothing is given.
    void onBuySkillPoints(byte[] body)
    {
        if (Program.state.viewer.crystals < hero.skill_points_price) return;
        Program.state.viewer.crystals -= hero.skill_points_price;
        hero.skill_points += hero.skill_points_bought;
        sendMoney();
        sendSkillPoints();
    }

    // Body: Int32 unit, byte stat. One soul of the hero adds the stat's value per soul.
    void onUpParamsBySoul(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        var u = findUnit(reader);
        byte stat = reader.ReadByte();
        string key = u.hero.ToString();
        if (!hero.souls.ContainsKey(key) || hero.souls[key] <= 0 || !hero.soul_values.ContainsKey(stat.ToString())) return;
        hero.souls[key]--;
        u.souls[stat] += hero.soul_values[stat.ToString()];
        sendSouls();
        sendUnit(u);
    }

    // Body: byte the step done; the next step is none.
    void onChangeTutorialTask(byte[] body)
    {
        hero.tutorial_task = 0;
        sendTutorialTask();
    }
}
