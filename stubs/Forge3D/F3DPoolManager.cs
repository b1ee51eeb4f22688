// Stand-in for Forge3D's pool manager: named pools that spawn, reuse and despawn effect and sound objects (state only).
using System.Collections.Generic;
using UnityEngine;

namespace Forge3D
{
    public static class F3DPoolManager
    {
        public static readonly Dictionary<string, F3DPool> Pools = new Dictionary<string, F3DPool> { { "GeneratedPool", new F3DPool() } };
    }

    public class F3DPool
    {
        public readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        // A despawned object of that name is reused, else one is made; with a lifetime it despawns itself.
        public Transform Spawn(string name, Vector3 position, Quaternion rotation, Transform parent, float lifetime = 0f)
        {
            spawned.RemoveAll(t => t == null);
            despawned.RemoveAll(t => t == null);
            Transform item = despawned.Find(t => t.name == name);
            if (item != null) despawned.Remove(item);
            else item = new GameObject(name).transform;
            item.SetParent(parent, false);
            item.position = position;
            item.rotation = rotation;
            spawned.Add(item);
            item.gameObject.SetActive(true);
            F3DDespawnTimer timer = item.GetComponent<F3DDespawnTimer>();
            if (lifetime > 0f && timer == null) timer = item.gameObject.AddComponent<F3DDespawnTimer>();
            if (timer != null) { timer.pool = this; timer.left = lifetime > 0f ? lifetime : float.PositiveInfinity; }
            return item;
        }

        public void Despawn(Transform item)
        {
            if (item == null || !spawned.Remove(item)) return;
            item.gameObject.SetActive(false);
            despawned.Add(item);
        }
    }

    public class F3DDespawnTimer : MonoBehaviour
    {
        internal F3DPool pool;
        internal float left;

        void Update()
        {
            left -= Time.deltaTime;
            if (left <= 0f) pool.Despawn(transform);
        }
    }
}
