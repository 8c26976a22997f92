using UnityEngine;

/// <summary>
/// Spawns and despawns the dialogs' list items through the "Dlg" pool.
/// </summary>
public static class MonoBehaviourExpands
{
    // The item prefabs lie under this folder, each named after its ItemsUIIds member.
    private const string ITEMS_PATH = "UIPrefabs/Items/";

    public static GameObject mySpawnItem(this MonoBehaviour mb, ItemsUIIds items_ui_ids, Transform root, string sorting_layer_name)
    {
        GameObject prefab = (GameObject)Resources.Load(ITEMS_PATH + items_ui_ids);
        GameObject go = PoolManager.Pools["Dlg"].Spawn(prefab, root).gameObject;
        LayersManager.changeSortingLayer(go, sorting_layer_name);
        return go;
    }

    public static void myDespawnItems(this MonoBehaviour mb, GridLayout grid_layout)
    {
        Transform root = grid_layout.transform;
        // Despawn moves the item under the pool, so the children are taken from the end.
        for (int i = root.childCount - 1; i >= 0; --i)
            PoolManager.Pools["Dlg"].Despawn(root.GetChild(i).gameObject);
    }

    // Stops a coroutine the behaviour runs and clears its handle.
    public static void myStopCoroutine(this MonoBehaviour mb, ref Coroutine coroutine)
    {
        if (coroutine != null)
            mb.StopCoroutine(coroutine);
        coroutine = null;
    }

    public static void myDespawnItem(this MonoBehaviour mb, GameObject go_item)
    {
        PoolManager.Pools["Dlg"].Despawn(go_item);
    }
}
