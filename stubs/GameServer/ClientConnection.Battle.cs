// Stand-in for the game's server, battles: the viewer's missions, energy, tickets, VIP, bosses
// and crusade; a battle's start (BATTLE_BASE_INFO names the battle server), raids, the boss prize and the
// crusade brigade. Its battle server (a ClientConnection on its own port) starts the battle the main server
// named, sends back each hit and skill as the battle's next event, and ends the battle on surrender, escape
// (lost) or fast battle (won), with the result sent on the main connection.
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
        public List<int> hits = new List<int>();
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
        handlers[(int)CommandFromClient.START_MISSION_BATTLE] = b => startBattle(BattleType.MISSION_BATTLE, battles.missions.Find(m => m.map == b[0] && m.mission == b[1]));
        handlers[(int)CommandFromClient.START_BOSS_BATTLE] = b => startBattle(BattleType.BOSS_BATTLE, battles.boss);
        handlers[(int)CommandFromClient.START_CRUSADE_BATTLE] = b => startBattle(BattleType.CRUSADE_BATTLE, battles.crusade);
        handlers[(int)CommandFromClient.RAID_MISSION_BATTLE] = onRaid;
        handlers[(int)CommandFromClient.BOSSES_PRIZE_REQUEST] = b =>
        {
            battles.boss_prizes_today++;
            var prize = battles.boss_prizes.Find(p => p.wins == battles.bosses_won);
            if (prize != null) { Program.state.viewer.crystals += prize.crystals; Program.state.viewer.gold += prize.gold; sendMoney(); }
            boss_next_prize_time = MyTime.curTime + 36000;
            sendBossesInfo();
        };
        handlers[(int)CommandFromClient.SET_CRUSADE_BRIGADE] = b =>
        {
            var r = new MyBinaryReader(b);
            battles.crusade_brigade.Clear();
            for (int i = r.ReadByte(); i > 0; i--) battles.crusade_brigade.Add(r.ReadInt16());
            sendCrusade();
        };
        handlers[(int)BattleCommandFromClient.BSERVER_HANDSHAKE] = onBattleHandshake;
        handlers[(int)BattleCommandFromClient.CLIENT_IS_READY_FOR_BATTLE] = b =>
        {
            send((ushort)BattleCommandFromServer.ALL_PLAYERS_READY, new byte[] { battle.cur });
            send((ushort)BattleCommandFromServer.BATTLE_ROUND_NUM, new byte[] { battle.round });
        };
        handlers[(int)BattleCommandFromClient.BATTLE_MAKE_HIT] = b => sendHit(BattleCommandFromServer.BATTLE_STATE, b[0]);
        handlers[(int)BattleCommandFromClient.BATTLE_USE_SKILL] = b => sendHit(BattleCommandFromServer.BATTLE_SKILL_USED, b[0]);
        handlers[(int)BattleCommandFromClient.SET_AUTOBATTLE] = b => send((ushort)BattleCommandFromServer.BATTLE_AUTOBATTLE_MODE, new byte[] { b[0] });
        handlers[(int)BattleCommandFromClient.BATTLE_SURRENDER] = b => endBattle(false);
        handlers[(int)BattleCommandFromClient.BATTLE_ESCAPE] = b => endBattle(false);
        handlers[(int)BattleCommandFromClient.BATTLE_FAST_END] = b => endBattle(true);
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
        foreach (var e in battles.energy) { data.writeInt(int.Parse(e.Key)); data.writeByte(e.Value); }
        send((ushort)CommandFromServer.UNIT_ENERGY, data);
        sendTickets();
        foreach (var u in battles.unit_items)
        {
            data = new ByteArray();
            data.writeInt(int.Parse(u.Key)); data.writeByte(u.Value.slots); data.writeByte(u.Value.max_slots);
            data.writeByte((byte)u.Value.items.Count);
            foreach (var id in u.Value.items) data.writeShort(id);
            send((ushort)CommandFromServer.UNIT_ITEMS, data);
        }
        data = new ByteArray();
        data.writeByte((byte)battles.boss_prizes.Count);
        foreach (var p in battles.boss_prizes) { data.writeByte(p.wins); data.writeInt(p.crystals); data.writeInt(p.gold); }
        send((ushort)CommandFromServer.BOSSES_PRIZE, data);
        send((ushort)CommandFromServer.BOSSES_PRIZE_LIMIT, new byte[] { battles.boss_prizes_per_day });
        sendBossesInfo();
        sendCrusade();
        send((ushort)CommandFromServer.CRUSADE_WON_COUNT, new byte[] { battles.crusade_won });
        send((ushort)CommandFromServer.CRUSADES_STARTED_TODAY, new byte[] { battles.crusades_today });
    }

    void writeMission(ByteArray data, MissionState m)
    {
        data.writeByte(m.map); data.writeByte(m.mission); data.writeByte(m.stars); data.writeByte(m.stars);
        data.writeShort(m.points); data.writeShort(m.needed_points);
        data.writeByte((byte)(m.has_stars ? 1 : 0)); data.writeByte(m.passed); data.writeByte((byte)(m.little ? 1 : 0));
        ulong enemies_power = 0;
        foreach (var e in m.enemies) enemies_power += power(totalStats(enemy(e)));
        data.writeUnsignedLong(enemies_power);
        data.writeByte((byte)m.enemies.Count);
        foreach (var e in m.enemies) { data.writeUnsignedShort((ushort)e.hero); data.writeSignedByte(e.pos); data.writeShort(e.level); }
    }

    static UnitState enemy(EnemyState e)
    {
        return new UnitState { id = 0, hero = e.hero, pos = e.pos, level = e.level, skills = new List<UnitSkillState>(), souls = new List<int> { 0, 0, 0, 0, 0, 0, 0 } };
    }

    void sendTickets()
    {
        var data = new ByteArray();
        data.writeByte(1); data.writeInt((int)TicketId.RAID); data.writeInt(battles.raid_tickets);
        send((ushort)CommandFromServer.PERSON_TICKETS_INFO, data);
    }

    void sendBossesInfo()
    {
        var data = new ByteArray();
        data.writeByte(battles.bosses_won); data.writeByte(battles.boss_prizes_today); data.writeUnsignedLong(boss_next_prize_time);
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
        foreach (var id in battles.crusade_dead) { data.writeUnsignedShort((ushort)id); data.writeInt(0); }
        send((ushort)CommandFromServer.CRUSADE_UNITS_STATE, data);
    }

    // Body: type, battle id, map, mission, the battle server's host and port.
    void startBattle(BattleType type, MissionState mission)
    {
        var b = new Battle { type = type, mission = mission, main = this };
        var brigade = type == BattleType.CRUSADE_BATTLE
            ? hero.units.FindAll(u => battles.crusade_brigade.Contains((short)u.hero) && !battles.crusade_dead.Contains(u.hero))
            : hero.units.FindAll(u => u.pos >= 0);
        b.units.AddRange(brigade);
        foreach (var e in mission.enemies) b.units.Add(enemy(e));
        lock (battle_sync) { b.id = ++last_battle_id; last_battle = b; }
        if (type == BattleType.MISSION_BATTLE) sendEnergySpent(brigade);
        var data = new ByteArray();
        data.writeByte((byte)type); data.writeInt(b.id); data.writeByte(mission.map); data.writeByte(mission.mission);
        data.writeString(Program.public_host); data.writeUnsignedShort((ushort)battle_port);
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
            data.writeInt(u.id); data.writeByte(energy);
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
            data.writeInt(u.id); data.writeUnsignedShort((ushort)u.hero); data.writeSignedByte(u.pos); data.writeUnsignedLong(viewer ? Program.state.viewer.id : 0);
            data.writeShort(u.level); data.writeByte(u.color);
            data.writeByte((byte)u.skills.Count);
            foreach (var s in u.skills) { data.writeUnsignedShort((ushort)s.id); data.writeShort(s.level); }
            data.writeByte(0);
            writeFullStats(data, total);
            data.writeByte((byte)i); data.writeByte((byte)(viewer ? 0 : 1)); data.writeByte((byte)(viewer ? 1 : 2));
            data.writeInt(total.getStat(StatsType.HEALTH)); data.writeInt(total.getStat(StatsType.MANA));
            writeState(data, u);
            battle.hits.Add(0);
        }
        send((ushort)BattleCommandFromServer.BATTLE_PROCESSOR_INFO, data);
    }

    // Health and mana as they are (the stand-in keeps no game rules), no effects, no cooldowns.
    void writeState(ByteArray data, UnitState u)
    {
        var total = totalStats(u);
        data.writeInt(total.getStat(StatsType.HEALTH)); data.writeInt(total.getStat(StatsType.MANA));
        data.writeByte(0); data.writeByte(0); data.writeByte(0);
        data.writeByte(0); data.writeUnsignedShort(0); data.writeShort(0); data.writeByte(0); data.writeByte(0); data.writeByte(0); data.writeByte(0);
        foreach (var s in u.skills) data.writeByte(0);
    }

    // The hit (or skill) as the next event: its index, the attacker, the target's state; then the viewer's
    // next hero hits, a new round after the last.
    void sendHit(BattleCommandFromServer command, byte target)
    {
        var data = new ByteArray();
        data.writeUnsignedShort(battle.hit_idx++); data.writeByte(battle.cur);
        data.writeByte(1); data.writeByte(target); writeState(data, battle.units[target]);
        send((ushort)command, data);
        battle.hits[battle.cur]++;
        byte next = battle.cur;
        do next = (byte)((next + 1) % battle.units.Count); while (battle.units[next].id == 0);
        if (next <= battle.cur) send((ushort)BattleCommandFromServer.BATTLE_ROUND_NUM, new byte[] { ++battle.round });
        battle.cur = next;
        send((ushort)BattleCommandFromServer.BATTLE_CAN_ATTACK, new byte[] { battle.cur });
    }

    // Each unit's hits made as its damage; then on the main connection the mission's state and the result.
    void endBattle(bool won)
    {
        var data = new ByteArray();
        foreach (var h in battle.hits) { data.writeInt(h); data.writeInt(0); }
        send((ushort)BattleCommandFromServer.BATTLE_FINISHED, data);
        var m = battle.mission;
        if (battle.type == BattleType.MISSION_BATTLE && won)
        {
            m.points += m.win_points; m.passed++;
            if (m.points >= m.needed_points && m.stars < 5) { m.stars++; m.needed_points *= 2; }
            var info = new ByteArray();
            writeMission(info, m);
            battle.main.send((ushort)CommandFromServer.ONE_MISSION_DONE_INFO, info);
        }
        if (battle.type == BattleType.BOSS_BATTLE && won) { battles.bosses_won++; battle.main.sendBossesInfo(); }
        if (battle.type == BattleType.CRUSADE_BATTLE)
        {
            if (won) battle.main.send((ushort)CommandFromServer.CRUSADE_WON_COUNT, new byte[] { ++battles.crusade_won });
            else { foreach (var id in battles.crusade_brigade) if (id != 0) battles.crusade_dead.Add(id); battle.main.sendCrusade(); }
        }
        battle.main.sendResult(won, m, battle.units.FindAll(u => u.id != 0), won ? m.awards : new List<AwardState>());
    }

    // Team won, points, one person (gold, exp), the viewer's units (id, exp), then the awards.
    void sendResult(bool won, MissionState m, List<UnitState> units, List<AwardState> awards)
    {
        var data = new ByteArray();
        data.writeByte((byte)(won ? 1 : 2)); data.writeShort(won ? m.win_points : (short)0);
        data.writeByte(1); data.writeInt(won ? m.gold : 0); data.writeInt(won ? m.exp : 0);
        data.writeByte((byte)units.Count);
        foreach (var u in units) { data.writeInt(u.id); data.writeInt(won ? m.exp : 0); }
        writeAwards(data, awards);
        send((ushort)CommandFromServer.BATTLE_MAIN_RESULT, data);
    }

    static void writeAwards(ByteArray data, List<AwardState> awards)
    {
        data.writeByte((byte)awards.Count);
        foreach (var a in awards) { data.writeByte(a.type); data.writeInt(a.count); }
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
