using UnityEngine;

/// <summary>
/// The waits of the screens' timers.
/// </summary>
public static class WaitForSecondsFactory
{
    public static WaitForSeconds createWFSForTimer() { return new WaitForSeconds(1f); }
}
