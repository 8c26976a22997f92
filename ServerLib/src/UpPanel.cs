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

    // Where got crystals fly, and the count shown after.
    public Vector3 getCrystalPos() { return transform.position; }
    public void tuneCrystal() { Dbg.logFormat("UpPanel.tuneCrystal()   crystals {0}", GlobalCache.p_viewer.money.crystals); }
}
