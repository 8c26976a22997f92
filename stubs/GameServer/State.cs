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
    public long gold { get; set; }
    public long crystals { get; set; }
}

// Hero screen (issue 9): the catalogue and the viewer's heroes, runes, souls and skill points.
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
    public Dictionary<string, int> runes { get; set; }
    public Dictionary<string, short> souls { get; set; }
    public Dictionary<string, ushort> soul_values { get; set; }
    public List<SkillState> skills { get; set; }
    public List<RuneState> rune_items { get; set; }
    public List<RuneSetState> rune_sets { get; set; }
    public List<HeroItemState> heroes { get; set; }
    public List<UnitState> units { get; set; }
}

public class State
{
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
