// Stand-in for the game's server: the state file (JSON) it reads at start.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public class ServerEntry
{
    public int id { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public string status { get; set; }
    public bool online { get; set; }
    public List<string> regions { get; set; }

    // 0 NORMAL, 1 OVERPOPULATED, 2 CLOSED
    public byte statusByte()
    {
        switch (status)
        {
            case "OVERPOPULATED": return 1;
            case "CLOSED": return 2;
            default: return 0;
        }
    }
}

public class ViewerState
{
    public ulong id { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    // The viewer's experience and the experience each level needs, from level 1.
    public int exp { get; set; }
    public List<int> level_exp { get; set; } = new List<int>();
    public long gold { get; set; }
    public long crystals { get; set; }
    public int rate { get; set; }
    public byte maps { get; set; }
    public List<int> stones { get; set; } = new List<int>();
    public ArenaState arena { get; set; } = new ArenaState();
    public WorksState works { get; set; } = new WorksState();
    public byte calendar_awards_got { get; set; }
    public bool calendar_award_available { get; set; }
    public List<PrizeForTopState> prizes_for_top { get; set; } = new List<PrizeForTopState>();
    public int subscription_crystal_bonus { get; set; }
    public int subscription_raid_tickets_bonus { get; set; }
    public short subscription_bonus_days { get; set; }
    public List<List<int>> daily_quests { get; set; } = new List<List<int>>();
    public bool daily_quest_prize { get; set; }
}

public class ArenaState
{
    public byte free_cnt { get; set; }
    public byte reflected_attacks { get; set; }
    public byte won_you_count { get; set; }
    public int place { get; set; }
    public int best_place { get; set; }
    public List<int> in_search { get; set; } = new List<int>();
}

public class WorkState
{
    public int id { get; set; }
    public byte stone { get; set; }
    public byte count { get; set; }
    public ulong done_time { get; set; }
}

public class WorksState
{
    public byte slots { get; set; }
    public byte max_slots { get; set; }
    public int seconds { get; set; }
    public int last_id { get; set; }
    public List<WorkState> list { get; set; } = new List<WorkState>();
}

public class PrizeForTopState
{
    public byte top { get; set; }
    public int place { get; set; }
}

// The chat stand-in's first messages: a channel message has a person (uid, name) and may mention
// persons (mentions: uid, name); a private one also its target (to_uid, to_name).
public class ChatMessageState
{
    public ulong uid { get; set; }
    public string name { get; set; }
    public ulong to_uid { get; set; }
    public string to_name { get; set; }
    public string text { get; set; }
    public List<ChatMessageState> mentions { get; set; } = new List<ChatMessageState>();
}

public class ChatChannelState
{
    public string language { get; set; }
    public List<ChatMessageState> messages { get; set; }
}

public class ChatState
{
    public List<ChatChannelState> channels { get; set; } = new List<ChatChannelState>();
    public List<ChatMessageState> private_messages { get; set; } = new List<ChatMessageState>();
}

// The catalogue and the viewer's heroes, runes, souls and skill points.
// Stats are 7 main stats (health, mana, damage, armor, accuracy, initiative, magic armor) or maps
// from a StatsType number to a value.
public class SkillState
{
    public int id { get; set; }
    public short value { get; set; }
    public byte value_step { get; set; }
    public byte duration { get; set; }
    public byte cooldown { get; set; }
    public short mana { get; set; }
    // How it is used (MagicUseParams): the using type, the passive kind, the side it targets
    // (active_subtype: 1 its own side, 2 the enemies, 3 both) and the flags.
    public byte using_type { get; set; }
    public byte passive_subtype { get; set; }
    public byte active_subtype { get; set; }
    public byte flags { get; set; }
}

public class RuneState
{
    public int id { get; set; }
    public byte type { get; set; }
    public ushort req_level { get; set; }
    public int gold { get; set; }
    public Dictionary<string, ushort> stats { get; set; }
}

public class RuneSetState
{
    public short id { get; set; }
    public List<ushort> runes { get; set; }
}

public class HeroItemState
{
    public int id { get; set; }
    public int gold { get; set; }
    public List<int> stats { get; set; }
    public List<int> level_stats { get; set; }
    public uint power { get; set; }
    public byte flags { get; set; }
    public List<short> rune_sets { get; set; }
    public byte souls_for_buy { get; set; }
    public List<ushort> crit { get; set; }
}

public class UnitSkillState
{
    public int id { get; set; }
    public short level { get; set; }
}

public class UnitState
{
    public int id { get; set; }
    public int hero { get; set; }
    public sbyte pos { get; set; }
    public short level { get; set; }
    public byte color { get; set; }
    public byte runes { get; set; }
    public List<UnitSkillState> skills { get; set; }
    public List<int> souls { get; set; }
}

public class HeroState
{
    public byte tutorial_task { get; set; }
    public short skill_points { get; set; }
    public short skill_points_bought { get; set; }
    public int skill_points_price { get; set; }
    public Dictionary<string, int> runes { get; set; }
    public Dictionary<string, short> souls { get; set; }
    public Dictionary<string, ushort> soul_values { get; set; }
    public List<SkillState> skills { get; set; }
    public List<RuneState> rune_items { get; set; }
    public List<RuneSetState> rune_sets { get; set; }
    public List<HeroItemState> heroes { get; set; }
    public List<UnitState> units { get; set; }
}

// The missions (their enemies, result and awards), the heroes' energy, raid
// tickets, VIP, bosses and crusade.
public class EnemyState
{
    public int hero { get; set; }
    public sbyte pos { get; set; }
    public short level { get; set; }
}

public class AwardState
{
    public byte type { get; set; }
    public int count { get; set; }
}

public class MissionState
{
    public byte map { get; set; }
    public byte mission { get; set; }
    public byte stars { get; set; }
    public short points { get; set; }
    public short needed_points { get; set; }
    public bool has_stars { get; set; }
    public byte passed { get; set; }
    public bool little { get; set; }
    public List<EnemyState> enemies { get; set; } = new List<EnemyState>();
    public short win_points { get; set; }
    public int gold { get; set; }
    public int exp { get; set; }
    public List<AwardState> awards { get; set; } = new List<AwardState>();
}

public class BossPrizeState
{
    public byte wins { get; set; }
    public int crystals { get; set; }
    public int gold { get; set; }
}

public class BattlesState
{
    public List<MissionState> missions { get; set; } = new List<MissionState>();
    public int energy_restore_seconds { get; set; }
    public Dictionary<string, byte> energy { get; set; } = new Dictionary<string, byte>();
    public int raid_tickets { get; set; }
    public byte bosses_won { get; set; }
    public byte boss_prizes_today { get; set; }
    public byte boss_prizes_per_day { get; set; }
    public List<BossPrizeState> boss_prizes { get; set; } = new List<BossPrizeState>();
    public MissionState boss { get; set; } = new MissionState();
    public MissionState crusade { get; set; } = new MissionState();
    public byte crusade_won { get; set; }
    public byte crusades_today { get; set; }
    public List<short> crusade_brigade { get; set; } = new List<short>();
    public List<int> crusade_dead { get; set; } = new List<int>();
    public Dictionary<string, UnitItemsState> unit_items { get; set; } = new Dictionary<string, UnitItemsState>();
}

public class UnitItemsState
{
    public byte slots { get; set; }
    public byte max_slots { get; set; }
    public List<short> items { get; set; } = new List<short>();
}

// The viewer's VIP, the bank's products, what is bought, the sales' and
// subscriptions' time left (minutes from the start), the chests and the prices of shop items.
public class VipLevelState
{
    public int points { get; set; }
    public byte crystal_chests { get; set; }
    public byte gem_chests { get; set; }
    public byte crystal_bonus { get; set; }
}

public class ProductState
{
    public short id { get; set; }
    public float usd { get; set; }
    public int crystals { get; set; }
    public int gold { get; set; }
    public List<ushort> heroes { get; set; } = new List<ushort>();
}

public class ChestsState
{
    public byte free_gold_used { get; set; }
    public int free_gold_minutes { get; set; }
    public int free_crystal_minutes { get; set; }
    public int free_gem_minutes { get; set; }
    public byte crystal_bought { get; set; }
    public byte gem_bought { get; set; }
}

public class ShopState
{
    public byte vip_level { get; set; }
    public int vip_points { get; set; }
    public List<VipLevelState> vip_levels { get; set; } = new List<VipLevelState>();
    public List<ProductState> products { get; set; } = new List<ProductState>();
    public List<short> bought { get; set; } = new List<short>();
    public int hot_cheap_minutes { get; set; }
    public int hot_expensive_minutes { get; set; }
    public int hot_subscription_minutes { get; set; }
    public ushort limited_offer { get; set; }
    public int limited_offer_minutes { get; set; }
    public bool limited_offer_shown { get; set; }
    public Dictionary<string, int> subscription_days_left { get; set; } = new Dictionary<string, int>();
    public int subscription_days { get; set; }
    public ChestsState chests { get; set; } = new ChestsState();
    public Dictionary<string, int> shop_item_prices { get; set; } = new Dictionary<string, int>();
}

// The awards' task values and levels done and got (award id: [done, got]), each
// award level's need and awards, and the task missions (the rune and count they need, their awards).
public class AwardLevelState
{
    public byte award { get; set; }
    public byte level { get; set; }
    public int need { get; set; }
    public List<AwardState> awards { get; set; } = new List<AwardState>();
}

public class TaskMissionState
{
    public byte map { get; set; }
    public byte mission { get; set; }
    public ushort rune { get; set; }
    public int count { get; set; }
    public bool opened { get; set; }
    public bool award_got { get; set; }
    public List<AwardState> awards { get; set; } = new List<AwardState>();
}

public class TasksState
{
    public Dictionary<string, int> values { get; set; } = new Dictionary<string, int>();
    public Dictionary<string, List<byte>> levels { get; set; } = new Dictionary<string, List<byte>>();
    public List<AwardLevelState> award_levels { get; set; } = new List<AwardLevelState>();
    public List<TaskMissionState> task_missions { get; set; } = new List<TaskMissionState>();
}

public class State
{
    public TasksState tasks { get; set; } = new TasksState();
    public BattlesState battles { get; set; } = new BattlesState();
    public ShopState shop { get; set; } = new ShopState();
    public ChatState chat { get; set; } = new ChatState();
    public List<ServerEntry> servers { get; set; }
    public ViewerState viewer { get; set; }
    public HeroState hero { get; set; }

    public static State load(string path)
    {
        var state = JsonSerializer.Deserialize<State>(File.ReadAllText(path));
        if (state.servers == null) state.servers = new List<ServerEntry>();
        if (state.viewer == null) state.viewer = new ViewerState { name = "" };
        foreach (var s in state.servers)
        {
            if (s.name == null) s.name = "";
            if (s.regions == null) s.regions = new List<string>();
        }
        return state;
    }

    public ServerEntry findServer(int id)
    {
        return servers.Find(s => s.id == id);
    }
}
