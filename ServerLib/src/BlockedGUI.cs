using UnityEngine;

/// <summary>
/// Blocks the screens while a battle loads or the client waits for the server.
/// </summary>
public class BlockedGUI : SingletonMonoBehaviour<BlockedGUI>
{
    public bool isBlockedLoading { get; private set; }

    public void blockLoading(string title)
    {
        Dbg.logFormat("BlockedGUI.blockLoading( {0} )", title);
        isBlockedLoading = true;
    }

    public void unblockLoading() { isBlockedLoading = false; }
    public void blockClient() { }
    public void unblockClient() { }
}
