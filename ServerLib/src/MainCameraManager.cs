using UnityEngine;

/// <summary>
/// The main camera; taps are blocked while it moves.
/// </summary>
public class MainCameraManager : SingletonMonoBehaviour<MainCameraManager>
{
    public bool isBlockedTap = false;

    public void setBlockMove(bool block_tap, bool block_move) { isBlockedTap = block_tap; }
}
