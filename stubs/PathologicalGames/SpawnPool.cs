// Stand-in for PoolManager (PathologicalGames), the object-pool add-on: PoolManager.Pools makes named pools;
// a SpawnPool spawns a prefab's instance under its own transform (reusing a despawned one when it has one) and
// Despawn deactivates an instance and keeps it for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>A new pool object named after the pool; a pool of that name that still exists is returned instead.</summary>
        public SpawnPool Create(string poolName)
        {
            if (pools.TryGetValue(poolName, out SpawnPool existing) && existing != null) return existing;
            var go = new GameObject(poolName + "Pool");
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pools[poolName] = pool;
            return pool;
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        internal int made;

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        /// <summary>The transform instances are spawned under.</summary>
        public Transform group { get { return transform; } }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (!prefabPools.Contains(prefabPool)) prefabPools.Add(prefabPool);
        }

        public Transform Spawn(Transform prefab)
        {
            PrefabPool pool = prefabPools.Find(p => p.prefab == prefab);
            if (pool == null) CreatePrefabPool(pool = new PrefabPool(prefab));
            pool.despawned.RemoveAll(t => t == null);
            Transform instance;
            if (pool.despawned.Count > 0)
            {
                instance = pool.despawned[pool.despawned.Count - 1];
                pool.despawned.RemoveAt(pool.despawned.Count - 1);
            }
            else
            {
                instance = Instantiate(prefab, group);
                instance.name = prefab.name + (++pool.made).ToString("000");
            }
            instance.SetParent(group, false);
            instance.gameObject.SetActive(true);
            pool.spawned.Add(instance);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            PrefabPool pool = prefabPools.Find(p => p.spawned.Contains(instance));
            if (pool == null)
            {
                Debug.LogWarning("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            pool.spawned.Remove(instance);
            if (instance == null) return;
            instance.gameObject.SetActive(false);
            instance.SetParent(group, false);
            pool.despawned.Add(instance);
        }
    }
}
