// Stand-in for PathologicalGames PoolManager: PoolManager.Pools (pools by name), SpawnPool (a component that
// spawns and despawns prefab instances, reusing despawned ones, and sends them OnSpawned / OnDespawned) and
// PrefabPool. A prefab spawned by name is found in Resources through Resources.FindPath.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        /// <summary>
        /// Has no effect in this stub; PoolManager destroys despawned instances above its cull
        /// limit when this is set.
        /// </summary>
        public bool cullDespawned;
        public List<Transform> spawned = new List<Transform>();
        public List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        private readonly List<PrefabPool> prefabPoolList = new List<PrefabPool>();
        private readonly Dictionary<Transform, int> spawnCounts = new Dictionary<Transform, int>();

        // The despawned instances of each prefab pool, in the order the prefab pools were made.
        public List<List<Transform>> inactivePrefabPools
        {
            get { return prefabPoolList.Select(p => p.despawned).ToList(); }
        }

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                // Unlike PoolManager, "(Clone)" is not stripped, so an instantiated pool registers
                // under a name that keeps it.
                poolName = gameObject.name.Replace("Pool", "");
            }
            PoolManager.Pools[poolName] = this;
        }

        private void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, this))
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPools[prefabPool.prefab.name] = prefabPool;
            prefabPoolList.Add(prefabPool);
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform instance = NewInstance(prefabPool);
                instance.gameObject.SetActive(false);
                prefabPool.despawned.Add(instance);
            }
        }

        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool;
            if (prefabPools.TryGetValue(prefabName, out prefabPool))
            {
                return Spawn(prefabPool.prefab);
            }
            string path = Resources.FindPath(prefabName);
            GameObject prefab = path == null ? null : Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName + " in Resources");
                return null;
            }
            return Spawn(prefab.transform);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation, null);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab, pos, rot, null);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.transform, pos, rot, null);
        }

        /// <summary>
        /// PoolManager despawns a spawned ParticleSystem once it stops playing; here it stays
        /// spawned until the caller despawns it.
        /// </summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.transform, pos, rot, null).GetComponent<ParticleSystem>();
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            PrefabPool prefabPool;
            if (!prefabPools.TryGetValue(prefab.name, out prefabPool))
            {
                prefabPool = new PrefabPool(prefab) { preloadAmount = 0 };
                CreatePrefabPool(prefabPool);
            }
            prefabPool.despawned.RemoveAll(t => t == null);
            Transform instance;
            if (prefabPool.despawned.Count > 0)
            {
                instance = prefabPool.despawned[0];
                prefabPool.despawned.RemoveAt(0);
            }
            else
            {
                instance = NewInstance(prefabPool);
            }
            prefabPool.spawned.Add(instance);
            int count;
            spawnCounts.TryGetValue(instance, out count);
            spawnCounts[instance] = count + 1;
            instance.SetParent(parent != null ? parent : transform);
            instance.position = pos;
            instance.rotation = rot;
            instance.gameObject.SetActive(true);
            instance.gameObject.BroadcastMessage("OnSpawned", this);
            return instance;
        }

        public bool IsSpawned(Transform instance)
        {
            return prefabPoolList.Any(p => p.spawned.Contains(instance));
        }

        public void Despawn(Transform instance)
        {
            PrefabPool prefabPool = prefabPoolList.FirstOrDefault(p => p.spawned.Contains(instance));
            if (prefabPool == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            prefabPool.spawned.Remove(instance);
            prefabPool.despawned.Add(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
            instance.SetParent(transform);
        }

        public void Despawn(Transform instance, float seconds)
        {
            int count;
            spawnCounts.TryGetValue(instance, out count);
            StartCoroutine(DespawnLater(instance, seconds, count));
        }

        // Despawns the instance after the delay, unless it was despawned (or spawned anew) meanwhile.
        private IEnumerator DespawnLater(Transform instance, float seconds, int count)
        {
            yield return new WaitForSeconds(seconds);
            int now;
            if (instance != null && IsSpawned(instance) && spawnCounts.TryGetValue(instance, out now) && now == count)
            {
                Despawn(instance);
            }
        }

        private Transform NewInstance(PrefabPool prefabPool)
        {
            GameObject instance = Instantiate(prefabPool.prefab.gameObject);
            instance.transform.SetParent(transform);
            return instance.transform;
        }
    }
}
