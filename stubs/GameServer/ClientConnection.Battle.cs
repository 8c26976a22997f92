// Stand-in for the game's server, battles: the viewer's missions, energy, tickets, VIP, bosses
// and crusade; a battle's start (BATTLE_BASE_INFO names the battle server), raids, the boss prize and the
// crusade brigade. Its battle server (a ClientConnection on its own port) starts the battle the main server
// named and plays it: a hit takes the attacker's damage from the target's health, a skill its value (given
// on its own side) and its mana from the caster; the enemies hit the viewer's first living hero, and with
// autobattle on the viewer's heroes hit the first living enemy. The battle ends when a side has no living
// unit, on surrender, escape (lost) or fast battle (won), with the result sent on the main connection; a
// won result pays its gold, crystals and experience.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public partial class ClientConnection
{
    // The battle the main connection started, found by the battle connection.
    class Battle
    {
        public int id;
        public BattleType type;
        public MissionState mission;
        public ClientConnection main;
        public List<UnitState> units = new List<UnitState>();
        public List<int> health = new List<int>();
        public List<int> mana = new List<int>();
        public List<int> made = new List<int>();
        public List<int> received = new List<int>();
        public bool autobattle;
        // An event the client shows until HIT_ANIMATION_ENDED; a battle that has ended.
        public bool busy;
        public bool finished;
        public byte cur;
        public byte round;
        public ushort hit_idx;
    }

    static readonly object battle_sync = new object();
    static Battle last_battle;
    static int last_battle_id;
    static int battle_port;
    static ulong boss_next_prize_time;
    Battle battle;

    public static void startBattleServer(int port)
    {
        battle_port = port;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("battle listening on 127.0.0.1:{0}", port);
        new Thread(() =>
        {
            for (int next_id = 1; ; next_id++)
            {
                var conn = new ClientConnection(next_id, listener.AcceptSocket());
                new Thread(conn.run) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    BattlesState battles { get { return Program.state.battles; } }

    partial void addBattleHandlers()
    {
        handlers[(int)CommandFromClient.START_MISSION_BATTLE] = body => startBattle(BattleType.MISSION_BATTLE, battles.missions.Find(m => m.map == body[0] && m.mission == body[1]));
        handlers[(int)CommandFromClient.START_BOSS_BATTLE] = body => startBattle(BattleType.BOSS_BATTLE, battles.boss);
        handlers[(int)CommandFromClient.START_CRUSADE_BATTLE] = body => startBattle(BattleType.CRUSADE_BATTLE, battles.crusade);
        handlers[(int)CommandFromClient.RAID_MISSION_BATTLE] = onRaid;
        handlers[(int)CommandFromClient.BOSSES_PRIZE_REQUEST] = body =>
        {
            battles.boss_prizes_today++;
            var prize = battles.boss_prizes.Find(p => p.wins == battles.bosses_won);
            if (prize != null)
            {
                Program.state.viewer.crystals += prize.crystals;
                Program.state.viewer.gold += prize.gold;
                sendMoney();
            }
            boss_next_prize_time = MyTime.curTime + 36000;
            sendBossesInfo();
        };
        handlers[(int)CommandFromClient.SET_CRUSADE_BRIGADE] = body =>
        {
            var reader = new MyBinaryReader(body);
            battles.crusade_brigade.Clear();
            for (int i = reader.ReadByte(); i > 0; i--) battles.crusade_brigade.Add(reader.ReadInt16());
            sendCrusade();
        };
        handlers[(int)BattleCommandFromClient.BSERVER_HANDSHAKE] = onBattleHandshake;
        handlers[(int)BattleCommandFromClient.CLIENT_IS_READY_FOR_BATTLE] = body =>
        {
            send((ushort)BattleCommandFromServer.ALL_PLAYERS_READY, new byte[] { battle.cur });
            send((ushort)BattleCommandFromServer.BATTLE_ROUND_NUM, new byte[] { battle.round });
        };
        handlers[(int)BattleCommandFromClient.BATTLE_MAKE_HIT] = body => hit(body[0]);
        handlers[(int)BattleCommandFromClient.BATTLE_USE_SKILL] = onUseSkill;
        handlers[(int)BattleCommandFromClient.SET_AUTOBATTLE] = body =>
        {
            battle.autobattle = body[0] == 1;
            send((ushort)BattleCommandFromServer.BATTLE_AUTOBATTLE_MODE, new byte[] { body[0] });
            if (battle.autobattle && !battle.busy) hit((byte)living(false));
        };
        handlers[(int)BattleCommandFromClient.HIT_ANIMATION_ENDED] = body =>
        {
            battle.busy = false;
            nextTurn();
        };
        handlers[(int)BattleCommandFromClient.BATTLE_SURRENDER] = body => endBattle(false);
        handlers[(int)BattleCommandFromClient.BATTLE_ESCAPE] = body => endBattle(false);
        handlers[(int)BattleCommandFromClient.BATTLE_FAST_END] = body => endBattle(true);
    }

    partial void sendBattleData()
    {
        var data = new ByteArray();
        data.writeUnsignedShort((ushort)battles.missions.Count);
        foreach (var m in battles.missions) writeMission(data, m);
        writeTaskMissions(data);
        send((ushort)CommandFromServer.ALL_VIEWER_MISSIONS, data);
        data = new ByteArray();
        data.writeInt(battles.energy_restore_seconds);
        data.writeByte((byte)battles.energy.Count);
        foreach (var e in battles.energy)
        {
            data.writeInt(int.Parse(e.Key));
            data.writeByte(e.Value);
        }
        send((ushort)CommandFromServer.UNIT_ENERGY, data);
        sendTickets();
        foreach (var u in battles.unit_items)
        {
            data = new ByteArray();
            data.writeInt(int.Parse(u.Key));
            data.writeByte(u.Value.slots);
            data.writeByte(u.Value.max_slots);
            data.writeByte((byte)u.Value.items.Count);
            foreach (var id in u.Value.items) data.writeShort(id);
            send((ushort)CommandFromServer.UNIT_ITEMS, data);
        }
        data = new ByteArray();
        data.writeByte((byte)battles.boss_prizes.Count);
        foreach (var p in battles.boss_prizes)
        {
            data.writeByte(p.wins);
            data.writeInt(p.crystals);
            data.writeInt(p.gold);
        }
        send((ushort)CommandFromServer.BOSSES_PRIZE, data);
        send((ushort)CommandFromServer.BOSSES_PRIZE_LIMIT, new byte[] { battles.boss_prizes_per_day });
        sendBossesInfo();
        sendCrusade();
        send((ushort)CommandFromServer.CRUSADE_WON_COUNT, new byte[] { battles.crusade_won });
        send((ushort)CommandFromServer.CRUSADES_STARTED_TODAY, new byte[] { battles.crusades_today });
    }

    void writeMission(ByteArray data, MissionState m)
    {
        data.writeByte(m.map);
        data.writeByte(m.mission);
        data.writeByte(m.stars);
        data.writeByte(m.stars);
        data.writeShort(m.points);
        data.writeShort(m.needed_points);
        data.writeByte((byte)(m.has_stars ? 1 : 0));
        data.writeByte(m.passed);
        data.writeByte((byte)(m.little ? 1 : 0));
        ulong enemies_power = 0;
        foreach (var e in m.enemies) enemies_power += power(totalStats(enemy(e)));
        data.writeUnsignedLong(enemies_power);
        data.writeByte((byte)m.enemies.Count);
        foreach (var e in m.enemies)
        {
            data.writeUnsignedShort((ushort)e.hero);
            data.writeSignedByte(e.pos);
            data.writeShort(e.level);
        }
    }

    static UnitState enemy(EnemyState e)
    {
        return new UnitState { id = 0, hero = e.hero, pos = e.pos, level = e.level, skills = new List<UnitSkillState>(), souls = new List<int> { 0, 0, 0, 0, 0, 0, 0 } };
    }

    void sendTickets()
    {
        var data = new ByteArray();
        data.writeByte(1);
        data.writeInt((int)TicketId.RAID);
        data.writeInt(battles.raid_tickets);
        send((ushort)CommandFromServer.PERSON_TICKETS_INFO, data);
    }

    void sendBossesInfo()
    {
        var data = new ByteArray();
        data.writeByte(battles.bosses_won);
        data.writeByte(battles.boss_prizes_today);
        data.writeUnsignedLong(boss_next_prize_time);
        send((ushort)CommandFromServer.BOSSES_INFO, data);
    }

    void sendCrusade()
    {
        var data = new ByteArray();
        data.writeByte((byte)battles.crusade_brigade.Count);
        foreach (var id in battles.crusade_brigade) data.writeShort(id);
        send((ushort)CommandFromServer.CRUSADE_PLAYER_BRIGADE, data);
        data = new ByteArray();
        data.writeByte((byte)battles.crusade_dead.Count);
        foreach (var id in battles.crusade_dead)
        {
            data.writeUnsignedShort((ushort)id);
            data.writeInt(0);
        }
        send((ushort)CommandFromServer.CRUSADE_UNITS_STATE, data);
    }

    // Body: type, battle id, map, mission, the battle server's host and port.
    void startBattle(BattleType type, MissionState mission)
    {
        var new_battle = new Battle { type = type, mission = mission, main = this };
        var brigade = type == BattleType.CRUSADE_BATTLE
            ? hero.units.FindAll(u => battles.crusade_brigade.Contains((short)u.hero) && !battles.crusade_dead.Contains(u.hero))
            : hero.units.FindAll(u => u.pos >= 0);
        new_battle.units.AddRange(brigade);
        foreach (var e in mission.enemies) new_battle.units.Add(enemy(e));
        lock (battle_sync)
        {
            new_battle.id = ++last_battle_id;
            last_battle = new_battle;
        }
        if (type == BattleType.MISSION_BATTLE) sendEnergySpent(brigade);
        var data = new ByteArray();
        data.writeByte((byte)type);
        data.writeInt(new_battle.id);
        data.writeByte(mission.map);
        data.writeByte(mission.mission);
        data.writeString(Program.public_host);
        data.writeUnsignedShort((ushort)battle_port);
        send((ushort)CommandFromServer.BATTLE_BASE_INFO, data);
    }

    // A mission battle takes one energy of each hero of the brigade.
    void sendEnergySpent(List<UnitState> brigade)
    {
        var data = new ByteArray();
        data.writeInt(battles.energy_restore_seconds);
        data.writeByte((byte)brigade.Count);
        foreach (var u in brigade)
        {
            byte energy;
            battles.energy.TryGetValue(u.id.ToString(), out energy);
            battles.energy[u.id.ToString()] = energy = (byte)Math.Max(0, energy - 1);
            data.writeInt(u.id);
            data.writeByte(energy);
        }
        send((ushort)CommandFromServer.UNIT_ENERGY, data);
    }

    // The viewer's team 1, then each unit (BattleUnit.fromBytes) and its first state.
    void onBattleHandshake(byte[] body)
    {
        lock (battle_sync) battle = last_battle;
        var data = new ByteArray();
        data.writeByte(1);
        data.writeByte((byte)battle.units.Count);
        for (int i = 0; i < battle.units.Count; i++)
        {
            var u = battle.units[i];
            bool viewer = u.id != 0;
            var total = totalStats(u);
            data.writeInt(u.id);
            data.writeUnsignedShort((ushort)u.hero);
            data.writeSignedByte(u.pos);
            data.writeUnsignedLong(viewer ? Program.state.viewer.id : 0);
            data.writeShort(u.level);
            data.writeByte(u.color);
            data.writeByte((byte)u.skills.Count);
            foreach (var s in u.skills)
            {
                data.writeUnsignedShort((ushort)s.id);
                data.writeShort(s.level);
            }
            data.writeByte(0);
            writeFullStats(data, total);
            data.writeByte((byte)i);
            data.writeByte((byte)(viewer ? 0 : 1));
            data.writeByte((byte)(viewer ? 1 : 2));
            data.writeInt(total.getStat(StatsType.HEALTH));
            data.writeInt(total.getStat(StatsType.MANA));
            battle.health.Add(total.getStat(StatsType.HEALTH));
            battle.mana.Add(total.getStat(StatsType.MANA));
            battle.made.Add(0);
            battle.received.Add(0);
            writeState(data, i);
        }
        send((ushort)BattleCommandFromServer.BATTLE_PROCESSOR_INFO, data);
    }

    // The unit's health and mana in the battle, no effects, no cooldowns.
    void writeState(ByteArray data, int idx)
    {
        data.writeInt(battle.health[idx]);
        data.writeInt(battle.mana[idx]);
        data.writeByte(0);
        data.writeByte(0);
        data.writeByte(0);
        data.writeByte(0);
        data.writeUnsignedShort(0);
        data.writeShort(0);
        data.writeByte(0);
        data.writeByte(0);
        data.writeByte(0);
        data.writeByte(0);
        foreach (var s in battle.units[idx].skills) data.writeByte(0);
    }

    // The next event: its index, the unit whose turn it is, then each changed unit's index and state.
    void sendEvent(BattleCommandFromServer command, params byte[] changed)
    {
        var data = new ByteArray();
        data.writeUnsignedShort(battle.hit_idx++);
        data.writeByte(battle.cur);
        data.writeByte((byte)changed.Length);
        foreach (byte idx in changed)
        {
            data.writeByte(idx);
            writeState(data, idx);
        }
        send((ushort)command, data);
        battle.busy = true;
    }

    // The target's health less the value (more, for a negative value), between 0 and its most; the health
    // taken is the damage the unit whose turn it is made and the target received.
    void takeHealth(byte target, int value)
    {
        int health = Math.Min(totalStats(battle.units[target]).getStat(StatsType.HEALTH), Math.Max(0, battle.health[target] - value));
        int taken = Math.Max(0, battle.health[target] - health);
        battle.made[battle.cur] += taken;
        battle.received[target] += taken;
        battle.health[target] = health;
    }

    // The unit whose turn it is hits the target: its damage stat from the target's health.
    void hit(byte target)
    {
        takeHealth(target, totalStats(battle.units[battle.cur]).getStat(StatsType.DAMAGE));
        sendEvent(BattleCommandFromServer.BATTLE_STATE, target);
    }

    // Body: byte target, Int16 skill. The skill's value at the caster's level from the target's health
    // (added on the caster's own side), its mana from the caster's.
    void onUseSkill(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        byte target = reader.ReadByte();
        short id = reader.ReadInt16();
        var caster = battle.units[battle.cur];
        var skill = hero.skills.Find(x => x.id == id);
        var item = new SkillItem { skill_item_id = (SkillItemId)id, initial_value = skill.value, value_step = skill.value_step, mana_to_use = skill.mana };
        short level = caster.skills.Find(x => x.id == id).level;
        int value = (int)item.getValue(level);
        takeHealth(target, (battle.units[target].id != 0) == (caster.id != 0) ? -value : value);
        battle.mana[battle.cur] = Math.Max(0, battle.mana[battle.cur] - item.manaToUse(level));
        sendEvent(BattleCommandFromServer.BATTLE_SKILL_USED, target == battle.cur ? new[] { target } : new[] { target, battle.cur });
    }

    // The first living unit of the viewer's side, or of the enemies'; -1 if none lives.
    int living(bool viewer)
    {
        for (int i = 0; i < battle.units.Count; i++)
            if ((battle.units[i].id != 0) == viewer && battle.health[i] > 0) return i;
        return -1;
    }

    // Once the client has shown an event: the battle ends when a side has no living unit, else it is the
    // next living unit's turn, a new round after the last. An enemy hits the viewer's first living hero at
    // once, and so does a hero of the viewer's the first living enemy with autobattle on.
    void nextTurn()
    {
        if (battle.finished) return;
        if (living(true) < 0 || living(false) < 0)
        {
            endBattle(living(true) >= 0);
            return;
        }
        byte next = battle.cur;
        do next = (byte)((next + 1) % battle.units.Count); while (battle.health[next] <= 0);
        if (next <= battle.cur) send((ushort)BattleCommandFromServer.BATTLE_ROUND_NUM, new byte[] { ++battle.round });
        battle.cur = next;
        send((ushort)BattleCommandFromServer.BATTLE_CAN_ATTACK, new byte[] { battle.cur });
        bool viewer = battle.units[next].id != 0;
        if (!viewer || battle.autobattle) hit((byte)living(!viewer));
    }

    // Each unit's damage made and received; then on the main connection the mission's state and the result.
    void endBattle(bool won)
    {
        battle.finished = true;
        var data = new ByteArray();
        for (int i = 0; i < battle.units.Count; i++)
        {
            data.writeInt(battle.made[i]);
            data.writeInt(battle.received[i]);
        }
        send((ushort)BattleCommandFromServer.BATTLE_FINISHED, data);
        var m = battle.mission;
        if (battle.type == BattleType.MISSION_BATTLE && won)
        {
            m.points += m.win_points;
            m.passed++;
            if (m.points >= m.needed_points && m.stars < 5)
            {
                m.stars++;
                m.needed_points *= 2;
            }
            var info = new ByteArray();
            writeMission(info, m);
            battle.main.send((ushort)CommandFromServer.ONE_MISSION_DONE_INFO, info);
        }
        if (battle.type == BattleType.BOSS_BATTLE && won)
        {
            battles.bosses_won++;
            battle.main.sendBossesInfo();
        }
        if (battle.type == BattleType.CRUSADE_BATTLE)
        {
            if (won) battle.main.send((ushort)CommandFromServer.CRUSADE_WON_COUNT, new byte[] { ++battles.crusade_won });
            else
            {
                foreach (var id in battles.crusade_brigade) if (id != 0) battles.crusade_dead.Add(id);
                battle.main.sendCrusade();
            }
        }
        battle.main.sendResult(won, m, battle.units.FindAll(u => u.id != 0), won ? m.awards : new List<AwardState>());
    }

    // Team won, points, one person (gold, exp), the viewer's units (id, exp), then the awards. A won
    // result pays.
    void sendResult(bool won, MissionState m, List<UnitState> units, List<AwardState> awards)
    {
        var data = new ByteArray();
        data.writeByte((byte)(won ? 1 : 2));
        data.writeShort(won ? m.win_points : (short)0);
        data.writeByte(1);
        data.writeInt(won ? m.gold : 0);
        data.writeInt(won ? m.exp : 0);
        data.writeByte((byte)units.Count);
        foreach (var u in units)
        {
            data.writeInt(u.id);
            data.writeInt(won ? m.exp : 0);
        }
        writeAwards(data, awards);
        send((ushort)CommandFromServer.BATTLE_MAIN_RESULT, data);
        if (won) payWin(m);
    }

    // The mission's gold and its awards' crystals to the viewer's money, its experience to the viewer's;
    // each next level whose experience is reached is the viewer's (NEW_LEVEL: the level, no bonuses).
    void payWin(MissionState m)
    {
        var viewer = Program.state.viewer;
        viewer.gold += m.gold;
        foreach (var a in m.awards) if (a.type == (byte)TaskAwardType.TAT_CRYSTAL) viewer.crystals += a.count;
        sendMoney();
        viewer.exp += m.exp;
        int level = viewer.level;
        while (viewer.level < viewer.level_exp.Count && viewer.exp >= viewer.level_exp[viewer.level]) viewer.level++;
        if (viewer.level == level) return;
        var data = new ByteArray();
        data.writeShort((short)viewer.level);
        data.writeShort(0);
        data.writeShort(0);
        send((ushort)CommandFromServer.NEW_LEVEL, data);
    }

    static void writeAwards(ByteArray data, List<AwardState> awards)
    {
        data.writeByte((byte)awards.Count);
        foreach (var a in awards)
        {
            data.writeByte(a.type);
            data.writeInt(a.count);
        }
    }

    // Body: map, mission, 128, raid count. Each raid takes a ticket and is won at once.
    void onRaid(byte[] body)
    {
        var m = battles.missions.Find(x => x.map == body[0] && x.mission == body[1]);
        for (int i = 0; i < body[3] && battles.raid_tickets > 0; i++)
        {
            battles.raid_tickets--;
            var data = new ByteArray();
            writeAwards(data, m.awards);
            send((ushort)CommandFromServer.RAID_BATTLE_AWARDS, data);
            sendResult(true, m, hero.units.FindAll(u => u.pos >= 0), new List<AwardState>());
        }
        sendTickets();
    }
}
