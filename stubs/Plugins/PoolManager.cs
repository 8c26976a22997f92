// Stand-in for the pool manager plug-in (headless): named pools that spawn clones and take them back deactivated.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

// The pools of the missing scene: each name gets its pool object on first use.
public sealed class SpawnPoolsDict
{
    readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string name]
    {
        get
        {
            if (!pools.TryGetValue(name, out SpawnPool pool) || pool == null)
                pools[name] = pool = new GameObject(name).AddComponent<SpawnPool>();
            return pool;
        }
    }
}

public class SpawnPool : MonoBehaviour
{
    readonly Dictionary<GameObject, GameObject> prefab_of = new Dictionary<GameObject, GameObject>();
    readonly List<GameObject> despawned = new List<GameObject>();

    public Transform Spawn(Transform prefab, Transform parent = null) { return Spawn(prefab.gameObject, parent); }

    // Reuses a despawned clone of the prefab or makes a new one, under parent or else the pool;
    // the clone's scripts get OnSpawn.
    public Transform Spawn(GameObject prefab, Transform parent = null)
    {
        despawned.RemoveAll(g => g == null);
        GameObject go = despawned.Find(g => prefab_of[g] == prefab);
        if (go != null)
        {
            despawned.Remove(go);
            go.transform.SetParent(parent ?? transform, false);
            go.SetActive(true);
        }
        else
        {
            go = (GameObject)Instantiate(prefab, parent ?? transform);
            // Clones of one prefab are numbered, so each can be found by its name.
            go.name = prefab.name + " " + (prefab_of.Values.Count(p => p == prefab) + 1);
            go.SetActive(true);
            prefab_of[go] = prefab;
        }
        EngineLoop.Send(go, "OnSpawn", true);
        return go.transform;
    }

    public void Despawn(GameObject go) { Despawn(go, 0f); }

    // The clone's scripts get OnDespawn, then it is deactivated and kept under the pool.
    public void Despawn(GameObject go, float seconds)
    {
        if (seconds > 0f) StartCoroutine(DespawnLater(go, seconds));
        else if (go != null && go.activeSelf)
        {
            EngineLoop.Send(go, "OnDespawn", true);
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            if (prefab_of.ContainsKey(go)) despawned.Add(go);
        }
    }

    IEnumerator DespawnLater(GameObject go, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Despawn(go, 0f);
    }
}
