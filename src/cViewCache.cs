/*
 * Returns new instances of Resources prefabs. Up to 7 loaded prefabs are cached, and the oldest is
 * evicted first, tracked in viewPointerList. PreLoadViews loads six named panels into the cache
 * asynchronously. With caching off, every call loads from Resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cViewCache : Singleton<cViewCache>
{
	private readonly Dictionary<string, GameObject> viewCacheDict = new Dictionary<string, GameObject>(7);
	private readonly List<string> viewPointerList = new List<string>(7);
	public bool isAllowCaching = true;
	private List<string> preLoadedViewList;

	public GameObject GetView(string viewName)
	{
		if (isAllowCaching)
		{
			GameObject cache = viewCacheDict.GetValue(viewName);
			// A null result is treated as not cached, so the prefab is loaded and stored before an
			// instance is made.
			if (cache == null)
			{	
				GameObject loadedObject = Resources.Load<GameObject>(viewName);
				ViewCaching(viewName, loadedObject);
				return GameObject.Instantiate<GameObject>(loadedObject);
			}
			else
			{
				return GameObject.Instantiate<GameObject>(cache);
			}
		}
		else
		{
			return GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(viewName));
		}
	}

	private void ViewCaching(string viewName, GameObject loadedObject)
	{
		if (viewCacheDict.ContainsKey(viewName))
		{
			return;
		}

		// Eviction is by insertion order: cache hits do not reorder, so the eighth distinct name
		// drops the first one stored.
		if (viewPointerList.Count == 7)
		{
			viewCacheDict.Remove(viewPointerList[0]);
			viewPointerList.RemoveAt(0);
		}
		viewCacheDict.Add(viewName, loadedObject);
		viewPointerList.Add(viewName);

	}

	public void PreLoadViews()
	{
		if (!isAllowCaching)
		{
			return;
		}
		this.preLoadedViewList = new List<string>()
		{
			"Market",
			"AltarMainPanel",
			"Gifts",
			"GoalsPanel",
			"LeaderboardPanel",
			"AllianceMenu"
		};
		StartCoroutine(PreLoadViewsCoroutine());
	}

	public IEnumerator PreLoadViewsCoroutine()
	{
		int i = 0;
		while (i < this.preLoadedViewList.Count)
		{
			ResourceRequest request = Resources.LoadAsync<GameObject>(this.preLoadedViewList[i]);
			yield return request;
			// The six preloads fill six of the seven slots; a name already cached is skipped.
			this.ViewCaching(this.preLoadedViewList[i], (request.asset as GameObject));
			i++;
		}
	}
}
