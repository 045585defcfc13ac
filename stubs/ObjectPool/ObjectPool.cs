// Stand-in for the object pooling script: spawned copies of a pooled prefab are recycled
// (deactivated and kept) and reused by the next spawn.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {

	static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>> (ReferenceEqualityComparer.Instance);
	// Each spawned copy's object, with its prefab and the component it was spawned as.
	static Dictionary<GameObject, KeyValuePair<Component, Component>> spawned = new Dictionary<GameObject, KeyValuePair<Component, Component>> (ReferenceEqualityComparer.Instance);

	static ObjectPool ()
	{
		Engine.Resetting += () => {
			pools.Clear ();
			spawned.Clear ();
		};
	}

	public static void CreatePool<T> (T prefab) where T : Component
	{
		if (!pools.ContainsKey (prefab))
			pools [prefab] = new List<Component> ();
	}

	// A prefab with no pool gives a plain copy (active), destroyed when recycled.
	public static T Spawn<T> (T prefab, Vector3 position) where T : Component
	{
		List<Component> pool;
		if (!pools.TryGetValue (prefab, out pool)) {
			T copy = (T)Object.Instantiate (prefab, position, prefab.transform.rotation);
			copy.gameObject.SetActive (true);
			return copy;
		}
		pool.RemoveAll (c => c == null);
		T obj;
		if (pool.Count > 0) {
			obj = (T)pool [pool.Count - 1];
			pool.RemoveAt (pool.Count - 1);
			obj.transform.position = position;
		} else
			obj = (T)Object.Instantiate (prefab, position, prefab.transform.rotation);
		spawned [obj.gameObject] = new KeyValuePair<Component, Component> (prefab, obj);
		obj.gameObject.SetActive (true);
		return obj;
	}

	// Returns a spawned object, through any of its components, to its pool (deactivated); false if it
	// came from no pool.
	internal static bool Recycle (Component obj)
	{
		KeyValuePair<Component, Component> entry;
		if (!spawned.TryGetValue (obj.gameObject, out entry)) {
			foreach (List<Component> pool in pools.Values)
				if (pool.Exists (c => ReferenceEquals (c.gameObject, obj.gameObject)))
					return true;
			return false;
		}
		spawned.Remove (obj.gameObject);
		obj.gameObject.SetActive (false);
		pools [entry.Key].Add (entry.Value);
		return true;
	}
}
