using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {
	static GameObject _root;
	static Dictionary<GameObject, List<GameObject>> _pooled = new Dictionary<GameObject, List<GameObject>> ();
	static Dictionary<GameObject, GameObject> _spawned = new Dictionary<GameObject, GameObject> ();

	/// <summary>
	/// Makes active a recycled copy of the prefab, or a new one when none is left.
	/// </summary>
	public static GameObject Spawn (this GameObject prefab) {
		GameObject obj = null;
		List<GameObject> list;
		if (_pooled.TryGetValue (prefab, out list)) {
			// Copies destroyed with a scene count as null and are dropped.
			while (obj == null && list.Count > 0) {
				obj = list [list.Count - 1];
				list.RemoveAt (list.Count - 1);
			}
		}
		if (obj == null) {
			obj = Object.Instantiate (prefab);
		}
		_spawned [obj] = prefab;
		obj.transform.SetParent (null);
		obj.SetActive (true);
		return obj;
	}

	/// <summary>
	/// Puts a spawned copy back, inactive and under the pool's own object, which lasts across
	/// scenes; an object that no pool made is destroyed.
	/// </summary>
	public static void Recycle (this GameObject obj) {
		GameObject prefab;
		if (!_spawned.TryGetValue (obj, out prefab)) {
			Object.Destroy (obj);
			return;
		}
		_spawned.Remove (obj);
		if (_root == null) {
			_root = new GameObject ("ObjectPool");
			Object.DontDestroyOnLoad (_root);
		}
		obj.transform.SetParent (_root.transform);
		obj.SetActive (false);
		if (!_pooled.ContainsKey (prefab)) {
			_pooled [prefab] = new List<GameObject> ();
		}
		_pooled [prefab].Add (obj);
	}

	public static void Recycle (this Transform transform) {
		transform.gameObject.Recycle ();
	}
}
