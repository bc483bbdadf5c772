// Stand-in for the object pool extension methods: Spawn reuses recycled copies of a prefab, Recycle puts a copy back.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {

	class Pool {
		public GameObject prefab;
		public List<GameObject> free = new List<GameObject>();
	}

	// Pools by prefab, and the pool each spawned copy belongs to; both looked up by reference.
	static List<Pool> pools = new List<Pool>();
	static List<KeyValuePair<GameObject, Pool>> copies = new List<KeyValuePair<GameObject, Pool>>();

	static Pool Find(GameObject prefab)
	{
		foreach (Pool p in pools) {
			if (ReferenceEquals(p.prefab, prefab)) {
				return p;
			}
		}
		return null;
	}

	public static void CreatePool(this GameObject prefab)
	{
		// A pool whose prefab is gone can spawn no more: its free copies go too.
		foreach (Pool p in pools) {
			if (p.prefab == null) {
				foreach (GameObject o in p.free) {
					Object.Destroy(o);
				}
			}
		}
		pools.RemoveAll(p => p.prefab == null);
		copies.RemoveAll(c => c.Key == null);
		if (prefab != null && Find(prefab) == null) {
			Pool p = new Pool();
			p.prefab = prefab;
			pools.Add(p);
		}
	}

	public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
	{
		CreatePool(prefab);
		Pool pool = Find(prefab);
		if (pool == null) {
			return null;
		}
		while (pool.free.Count > 0) {
			GameObject obj = pool.free[pool.free.Count - 1];
			pool.free.RemoveAt(pool.free.Count - 1);
			if (obj != null && !obj.activeSelf) {
				obj.transform.position = position;
				obj.transform.localRotation = rotation;
				obj.SetActive(true);
				return obj;
			}
		}
		GameObject copy = Object.Instantiate(prefab, position, rotation);
		copies.Add(new KeyValuePair<GameObject, Pool>(copy, pool));
		return copy;
	}

	public static void Recycle(this GameObject obj)
	{
		if (obj == null) {
			return;
		}
		foreach (KeyValuePair<GameObject, Pool> c in copies) {
			if (ReferenceEquals(c.Key, obj) && c.Value.prefab != null) {
				obj.SetActive(false);
				if (!c.Value.free.Exists(o => ReferenceEquals(o, obj))) {
					c.Value.free.Add(obj);
				}
				return;
			}
		}
		Object.Destroy(obj);
	}
}
