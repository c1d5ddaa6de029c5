// Replacement for the object-pool utility (ObjectPool, ObjectPoolExtensions), written from the game's calls:
// Spawn reuses a recycled instance of the prefab or clones it; Recycle deactivates an instance and keeps it for the
// next Spawn of the same prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static readonly Dictionary<Component, List<Component>> recycled = new Dictionary<Component, List<Component>>();
	// Keyed by the spawned object, so it can be recycled through any of its components.
	static readonly Dictionary<GameObject, KeyValuePair<Component, Component>> spawned = new Dictionary<GameObject, KeyValuePair<Component, Component>>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!recycled.ContainsKey(prefab))
			recycled[prefab] = new List<Component>();
	}

	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab, position, prefab.transform.rotation);
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		CreatePool(prefab);
		List<Component> list = recycled[prefab];
		list.RemoveAll(c => c == null); // destroyed since (scene change)
		T obj;
		if (list.Count > 0)
		{
			obj = (T)list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			obj.transform.position = position;
			obj.transform.rotation = rotation;
		}
		else
		{
			obj = (T)Object.Instantiate(prefab, position, rotation);
			spawned[obj.gameObject] = new KeyValuePair<Component, Component>(prefab, obj);
		}
		obj.gameObject.SetActive(true);
		return obj;
	}

	internal static void Recycle<T>(T obj) where T : Component
	{
		KeyValuePair<Component, Component> entry;
		if (!spawned.TryGetValue(obj.gameObject, out entry))
		{
			Object.Destroy(obj.gameObject);
			return;
		}
		obj.gameObject.SetActive(false);
		List<Component> list = recycled[entry.Key];
		if (!list.Contains(entry.Value))
			list.Add(entry.Value);
	}
}

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : Component
	{
		ObjectPool.CreatePool(prefab);
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		ObjectPool.Recycle(obj);
	}
}
