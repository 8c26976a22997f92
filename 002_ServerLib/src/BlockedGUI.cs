using UnityEngine;

/// <summary>
/// Blocks the client's input while a request is under way (e.g. a payment). Headless there is no
/// screen cover to show: it keeps the flag and logs.
/// </summary>
public class BlockedGUI : SingletonMonoBehaviour<BlockedGUI>
{
    public bool isBlockedClient { get; private set; }

    public void blockClient()
    {
        Dbg.logFormat("BlockedGUI.blockClient()");
        isBlockedClient = true;
    }

    public void unblockClient()
    {
        Dbg.logFormat("BlockedGUI.unblockClient()");
        isBlockedClient = false;
    }
}
