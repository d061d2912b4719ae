// Stand-in for the PoolManager plug-in (PathologicalGames): named SpawnPools. A SpawnPool sits on a
// scene object; Spawn reuses a despawned instance of the prefab or instantiates a new one under the
// pool, Despawn deactivates the instance for later reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            Engine.OnReset += () => Pools.pools.Clear();
        }
    }

    public class SpawnPoolsDict
    {
        internal readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>The live pool of that name; a scene pool not yet registered is found by its name.</summary>
        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(poolName, out pool) && pool != null) return pool;
                foreach (SpawnPool p in Object.FindObjectsOfType<SpawnPool>())
                {
                    if (p.PoolName == poolName) return pools[poolName] = p;
                }
                throw new KeyNotFoundException("No SpawnPool named " + poolName);
            }
        }

        internal void Add(SpawnPool pool) { pools[pool.PoolName] = pool; }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool p;
            if (pools.TryGetValue(pool.PoolName, out p) && ReferenceEquals(p, pool)) pools.Remove(pool.PoolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The pool's name; empty means the object's name.</summary>
        public string poolName = "";
        /// <summary>The prefabs Spawn(name) can find by name; Spawn(prefab) adds others.</summary>
        public List<Transform> prefabs = new List<Transform>();

        readonly List<KeyValuePair<Transform, Transform>> instances = new List<KeyValuePair<Transform, Transform>>();

        internal string PoolName { get { return string.IsNullOrEmpty(poolName) ? gameObject.name : poolName; } }

        void Awake() { PoolManager.Pools.Add(this); }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot); }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            foreach (Transform p in prefabs)
            {
                if (p != null && p.name == prefabName) return Spawn(p, pos, rot);
            }
            Debug.LogError(PoolName + ": no prefab named " + prefabName + " in the pool");
            return null;
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (!prefabs.Contains(prefab)) prefabs.Add(prefab);
            instances.RemoveAll(i => i.Value == null);
            foreach (var i in instances)
            {
                if (i.Key != prefab || i.Value.gameObject.activeSelf) continue;
                i.Value.position = pos;
                i.Value.rotation = rot;
                i.Value.gameObject.SetActive(true);
                return i.Value;
            }
            var inst = (Transform)Object.Instantiate(prefab, pos, rot);
            inst.parent = transform;
            instances.Add(new KeyValuePair<Transform, Transform>(prefab, inst));
            return inst;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
        }
    }
}
