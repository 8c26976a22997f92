// Stand-in for the game's server: the tasks' part: the viewer's awards, the award levels
// and the task missions, and the answers to getting awards and to opening a task mission and
// getting its award.
using System.Collections.Generic;

public partial class ClientConnection
{
    // The awards of each of the six holders (SixAwardsHolder packs their levels).
    static readonly int[][] award_holders =
    {
        new[] { 1, 2, 3, 4 }, new[] { 7, 8, 10, 11, 12 }, new[] { 13, 14, 15, 16, 17, 18 },
        new[] { 19, 20, 21, 22, 23 }, new[] { 25, 26, 28, 29 }, new[] { 31, 32, 33, 34 },
    };
    // The Int32 task values in the order of USER_AWARDS, after the spent money and the days.
    static readonly int[] value_order = { 7, 8, 10, 11, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 25, 26, 28, 29, 31, 32, 33, 34 };

    TasksState tasks { get { return Program.state.tasks; } }

    partial void addTasksHandlers()
    {
        handlers[(int)CommandFromClient.GET_AWARDS] = onGetAwards;
        handlers[(int)CommandFromClient.OPEN_TASK_MISSION] = onOpenTaskMission;
        handlers[(int)CommandFromClient.GET_TASK_MISSION_AWARD] = onGetTaskMissionAward;
    }

    int taskValue(int award_id) { int v; return tasks.values.TryGetValue(award_id.ToString(), out v) ? v : 0; }

    List<byte> awardLevels(int award_id)
    {
        List<byte> levels;
        if (!tasks.levels.TryGetValue(award_id.ToString(), out levels)) tasks.levels[award_id.ToString()] = levels = new List<byte> { 0, 0 };
        return levels;
    }

    partial void sendTasksData()
    {
        var data = new ByteArray();
        data.writeInt(taskValue(1)); data.writeInt(taskValue(2));
        data.writeShort((short)taskValue(3)); data.writeShort((short)taskValue(4));
        foreach (int id in value_order) data.writeInt(taskValue(id));
        foreach (int[] ids in award_holders)
        {
            var h = new SixAwardsHolder();
            foreach (int id in ids) { h.setTaskDone((AwardId)id, awardLevels(id)[0]); h.setAwardsGot((AwardId)id, awardLevels(id)[1]); }
            data.writeUnsignedInt(h.data); data.writeUnsignedInt(h.got_data);
        }
        send((ushort)CommandFromServer.USER_AWARDS, data);
    }

    void writeAwardLevels(ByteArray data)
    {
        data.writeByte((byte)tasks.award_levels.Count);
        foreach (var l in tasks.award_levels) { data.writeByte(l.award); data.writeByte(l.level); data.writeInt(l.need); writeAwards(data, l.awards); }
    }

    void writeTaskMissions(ByteArray data)
    {
        data.writeUnsignedShort((ushort)tasks.task_missions.Count);
        foreach (var t in tasks.task_missions)
        {
            data.writeByte(t.map); data.writeByte(t.mission); data.writeUnsignedShort(t.rune); data.writeInt(t.count);
            data.writeBool(t.opened); data.writeBool(t.award_got);
            writeAwards(data, t.awards);
        }
    }

    // Gold (1) and crystals (2) go to the viewer's money.
    void giveAwards(List<AwardState> awards)
    {
        foreach (var a in awards)
        {
            if (a.type == (byte)TaskAwardType.TAT_GOLD) Program.state.viewer.gold += a.count;
            if (a.type == (byte)TaskAwardType.TAT_CRYSTAL) Program.state.viewer.crystals += a.count;
        }
        sendMoney();
    }

    // Body: a byte count, then each award's id and level (bytes). A level is got when it is done and
    // the one before it was got.
    void onGetAwards(byte[] body)
    {
        var reader = new MyBinaryReader(body);
        for (int i = reader.ReadByte(); i > 0; i--)
        {
            byte award_id = reader.ReadByte(), level = reader.ReadByte();
            List<byte> levels = awardLevels(award_id);
            if (level != levels[1] + 1 || level > levels[0]) continue;
            levels[1] = level;
            var award_level = tasks.award_levels.Find(l => l.award == award_id && l.level == level);
            if (award_level != null) giveAwards(award_level.awards);
            var data = new ByteArray();
            data.writeByte(award_id); data.writeByte(level); data.writeInt(0);
            send((ushort)CommandFromServer.AWARD_GOT, data);
        }
    }

    TaskMissionState findTaskMission(byte[] body, ByteArray reply)
    {
        reply.writeByte(body[0]); reply.writeByte(body[1]);
        return tasks.task_missions.Find(t => t.map == body[0] && t.mission == body[1]);
    }

    // Body: map and mission (bytes).
    void onOpenTaskMission(byte[] body)
    {
        var reply = new ByteArray();
        var t = findTaskMission(body, reply);
        if (t == null || t.opened) return;
        t.opened = true;
        send((ushort)CommandFromServer.TASK_MISSION_OPENED, reply);
    }

    // Body: map and mission (bytes). The award is given once, when the viewer has the runes.
    void onGetTaskMissionAward(byte[] body)
    {
        var reply = new ByteArray();
        var t = findTaskMission(body, reply);
        int have;
        if (t == null || !t.opened || t.award_got || !hero.runes.TryGetValue(t.rune.ToString(), out have) || have < t.count) return;
        t.award_got = true;
        giveAwards(t.awards);
        send((ushort)CommandFromServer.TASK_MISSION_AWARD_GOT, reply);
    }
}
