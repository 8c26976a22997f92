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

public class State
{
    public List<ServerEntry> servers { get; set; }
    public ViewerState viewer { get; set; }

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
