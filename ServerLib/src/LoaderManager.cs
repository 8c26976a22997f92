using System;
using UnityEngine;

/// <summary>
/// Loads hero models; a model is a blank object named after the hero.
/// </summary>
public class LoaderManager : SingletonMonoBehaviour<LoaderManager>
{
    public void setHero(BarrackItemId barrack_item_id, Transform parent, Action<GameObject> on_loaded)
    {
        Dbg.logFormat("LoaderManager.setHero( {0} )", barrack_item_id);
        on_loaded(new GameObject(barrack_item_id.ToString()));
    }

    public void resetHero(GameObject char3D)
    {
        Dbg.logFormat("LoaderManager.resetHero( {0} )", char3D.name);
        Destroy(char3D);
    }
}
