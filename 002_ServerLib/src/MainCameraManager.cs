using UnityEngine;

/// <summary>
/// The main camera; taps are blocked while it moves.
/// </summary>
public class MainCameraManager : SingletonMonoBehaviour<MainCameraManager>
{
    public bool isBlockedTap = false;
}
