// Stand-in for the game's server: the main menu's data (level, rate, stones, maps, arena, works,
// calendar, post, daily quests) and the workshop's and daily quests' requests.
using System;

public partial class ClientConnection
{
    static ulong curTime()
    {
        return (ulong)((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / (TimeSpan.TicksPerSecond / 10));
    }

    partial void addMainMenuHandlers()
    {
        handlers[(int)CommandFromClient.ADD_WORK] = onAddWork;
        handlers[(int)CommandFromClient.SPEED_UP_WORK] = onSpeedUpWork;
        handlers[(int)CommandFromClient.GET_WORK_RESULT] = onGetWorkResult;
        handlers[(int)CommandFromClient.OPEN_WORKSHOP_SLOT] = body => sendSlots(Math.Min(Program.state.viewer.works.slots + 1, Program.state.viewer.works.max_slots));
        handlers[(int)CommandFromClient.DAILY_QUEST_INFO_REQUEST] = body => sendDailyQuests();
    }

    partial void sendMainMenuData()
    {
        var v = Program.state.viewer;
        var bytes = new ByteArray();
        bytes.writeInt(v.rate);
        send((ushort)CommandFromServer.THE_RATE, bytes);
        sendStones();
        bytes = new ByteArray();
        bytes.writeByte(v.maps);
        send((ushort)CommandFromServer.AVALIABLE_MAPS_INFO, bytes);

        bytes = new ByteArray();
        bytes.writeInt(v.arena.place);
        bytes.writeInt(v.arena.best_place);
        send((ushort)CommandFromServer.THE_PLACE_IN_TOP, bytes);
        bytes = new ByteArray();
        bytes.writeByte(v.arena.free_cnt);
        bytes.writeUnsignedLong(v.arena.free_cnt > 0 ? curTime() : 0);
        send((ushort)CommandFromServer.ARENA_OFFLINE_FREE_INFO, bytes);
        bytes = new ByteArray();
        bytes.writeByte(v.arena.reflected_attacks);
        send((ushort)CommandFromServer.ARENA_OFFLINE_REFLECTED_ATTACKS, bytes);
        bytes = new ByteArray();
        bytes.writeByte(v.arena.won_you_count);
        send((ushort)CommandFromServer.ARENA_OFFLINE_WON_YOU_COUNT, bytes);
        // The ratings of the players searching, one bit per rating in 32 words of 64 bits.
        var bits = new ulong[32];
        foreach (int r in v.arena.in_search) bits[r / 64] |= 1UL << (r % 64);
        bytes = new ByteArray();
        foreach (ulong word in bits) bytes.writeUnsignedLong(word);
        send((ushort)CommandFromServer.ARENA_1X1_COUNTS, bytes);

        foreach (var work in v.works.list) send((ushort)CommandFromServer.NEW_WORK, workBytes(work));
        sendSlots(v.works.slots);

        bytes = new ByteArray();
        bytes.writeByte(v.calendar_awards_got);
        bytes.writeBool(v.calendar_award_available);
        send((ushort)CommandFromServer.PRIZE_CALENDAR_UPDATED, bytes);
        bytes = new ByteArray();
        bytes.writeByte((byte)v.prizes_for_top.Count);
        foreach (var prize in v.prizes_for_top)
        {
            bytes.writeByte(prize.top);
            bytes.writeInt(prize.place);
        }
        send((ushort)CommandFromServer.TOP_PRIZE_ALL_PRIZE_INFO, bytes);
        bytes = new ByteArray();
        bytes.writeInt(v.subscription_crystal_bonus);
        bytes.writeInt(v.subscription_raid_tickets_bonus);
        bytes.writeShort(v.subscription_bonus_days);
        send((ushort)CommandFromServer.SUBSCRIPTIONS_BONUSES_INFO, bytes);
        sendDailyQuests();
    }

    void sendStones()
    {
        var bytes = new ByteArray();
        for (int i = 0; i < 8; i++) bytes.writeInt(i < Program.state.viewer.stones.Count ? Program.state.viewer.stones[i] : 0);
        send((ushort)CommandFromServer.THE_STONES, bytes);
    }

    void sendSlots(int slots)
    {
        Program.state.viewer.works.slots = (byte)slots;
        var bytes = new ByteArray();
        bytes.writeByte((byte)slots);
        send((ushort)CommandFromServer.WORKSHOP_SLOT_OPENED, bytes);
    }

    static ByteArray workBytes(WorkState work)
    {
        var bytes = new ByteArray();
        bytes.writeInt(work.id);
        bytes.writeByte(work.stone);
        bytes.writeByte(work.count);
        bytes.writeUnsignedLong(work.done_time);
        return bytes;
    }

    // Body: byte stone type, byte count. The stones are taken and the work is done after works.seconds.
    void onAddWork(byte[] body)
    {
        var works = Program.state.viewer.works;
        var stones = Program.state.viewer.stones;
        byte stone = body[0], count = body[1];
        if (works.list.Count >= works.slots || stone >= stones.Count || stones[stone] < count)
        {
            logRefused("no free slot or not enough stones");
            return;
        }
        stones[stone] -= count;
        var work = new WorkState { id = ++works.last_id, stone = stone, count = count, done_time = curTime() + (ulong)works.seconds * 10 };
        works.list.Add(work);
        sendStones();
        send((ushort)CommandFromServer.WORK_ADDED, workBytes(work));
    }

    // Body: int work id. The work is done now.
    void onSpeedUpWork(byte[] body)
    {
        var work = Program.state.viewer.works.list.Find(w => w.id == BitConverter.ToInt32(body, 0));
        if (work == null) { logRefused("no such work"); return; }
        work.done_time = curTime();
        send((ushort)CommandFromServer.WORK_SPEED_UP, workBytes(work));
    }

    // Body: int work id. A done work gives its stones back.
    void onGetWorkResult(byte[] body)
    {
        var v = Program.state.viewer;
        var work = v.works.list.Find(w => w.id == BitConverter.ToInt32(body, 0));
        if (work == null || work.done_time > curTime()) { logRefused("the work is not done"); return; }
        v.works.list.Remove(work);
        v.stones[work.stone] += work.count;
        sendStones();
        var bytes = new ByteArray();
        bytes.writeInt(work.id);
        send((ushort)CommandFromServer.WORK_RESULT_GOT, bytes);
    }

    void sendDailyQuests()
    {
        var v = Program.state.viewer;
        var bytes = new ByteArray();
        bytes.writeByte((byte)v.daily_quests.Count);
        foreach (var quest in v.daily_quests)
        {
            bytes.writeByte((byte)quest[0]);
            bytes.writeShort((short)quest[1]);
        }
        bytes.writeBool(v.daily_quest_prize);
        send((ushort)CommandFromServer.DAILY_QUEST_ALL_INFO, bytes);
    }

    void logRefused(string message)
    {
        log("refused: {0}", message);
    }
}
