// Stand-in for the object pool library's Recycle extension (GlobalUtils.AddCell): the object leaves
// its parent at once and is destroyed; nothing is pooled.
using UnityEngine;

public static class ObjectPool
{
	public static void Recycle (this GameObject obj)
	{
		obj.transform.SetParent (null);
		obj.SetActive (false);
		Object.Destroy (obj);
	}
}
