using UnityEngine;

/// <summary>
/// Global state: the town map's scene objects. The scene's rWorld is used, or the IsoWorld layout
/// is made the first time it is asked for.
/// </summary>
public static class gState
{
	private static rWorld worldRefs;

	public static rWorld world
	{
		get
		{
			if (worldRefs == null)
			{
				worldRefs = Object.FindObjectOfType<rWorld>();
			}
			if (worldRefs == null)
			{
				GameObject prefab = Resources.Load("IsoWorld") as GameObject;
				GameObject worldObject = (prefab != null) ? Object.Instantiate(prefab) as GameObject : new GameObject("IsoWorld");
				worldObject.name = "IsoWorld";
				worldRefs = worldObject.GetComponent<rWorld>();
				if (worldRefs == null)
				{
					worldRefs = worldObject.AddComponent<rWorld>();
				}
			}
			return worldRefs;
		}
	}
}
