// Stand-in for the object pooling script: Recycle as an extension; an object no pool spawned is
// destroyed.
using UnityEngine;

public static class ObjectPoolExtensions {

	public static void Recycle<T> (this T obj) where T : Component
	{
		if (!ObjectPool.Recycle (obj))
			Object.Destroy (obj.gameObject);
	}
}
