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

// The chat stand-in's first messages: a channel message has a person (uid, name); a private one also
// its target (to_uid, to_name).
public class ChatMessageState
{
    public ulong uid { get; set; }
    public string name { get; set; }
    public ulong to_uid { get; set; }
    public string to_name { get; set; }
    public string text { get; set; }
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

public class State
{
    public ChatState chat { get; set; } = new ChatState();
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
