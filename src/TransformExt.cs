/*
 * Recycles children by repeatedly taking child 0. Each Recycle call must detach that child, or the
 * loop never ends.
 */
using UnityEngine;

public static class TransformExt {
	public static void RecyleAllChild (this Transform transform)
	{
		while (transform.childCount > 0) {
			transform.GetChild (0).Recycle ();
		}
	}

	public static void RecyleAllChild (this GameObject obj)
	{
		while (obj.transform.childCount > 0) {
			obj.transform.GetChild (0).Recycle ();
		}
	}
}
