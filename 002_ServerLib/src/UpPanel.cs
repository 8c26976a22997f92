using UnityEngine;

/// <summary>
/// The panel over the screens with the viewer's gold; spent gold flies to it.
/// </summary>
public class UpPanel : SingletonMonoBehaviour<UpPanel>
{
    public GameObject goldGo()
    {
        return gameObject;
    }
}
