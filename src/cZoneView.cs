/*
 * Builds, updates and removes the zone map screen. Open creates the prefab for the current zone
 * under the HUD camera and pushes it on the view stack. Init then sets each hub's icon state and
 * fades the map in. A hub shows as completed, unlocked or locked, depending on its parent hub. The
 * number of unlocked or completed hubs sets how visible the two paths are. Looping glow tweens
 * carry this object as their id, so UpdateZoneMap and Close can stop them all at once.
 */
using UnityEngine;
using DG.Tweening;

public class cZoneView : Singleton<cZoneView> {
	protected cZoneView () {}

	private rZone zoneRef;
	private mZone currentZone;
	
	private GameObject zonePrefab;
	
	/// <summary>
	/// Counts hubs shown as unlocked or completed. Only Init resets it, so each UpdateZoneMap call
	/// adds to the current value.
	/// </summary>
	private int	unlockedHubCount;
	
	public void Open()
	{	
		currentZone = Singleton<cZone>.Instance.CurrentZone;
		
		//Creating new Prefab Object
		string zonePrefabPath = GenericHelper.GetValue<int,string> (kQuests.ZONES, currentZone.ItemID);
		// The prefab path comes from kQuests.ZONES, keyed by the zone's item ID.
		zonePrefab = Object.Instantiate (Resources.Load (zonePrefabPath)) as GameObject;
		zonePrefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		// Zero position and unit scale after parenting place the map at the camera's origin at its
		// authored size.
		zonePrefab.transform.localPosition = Vector3.zero;
		zonePrefab.transform.localScale = Vector3.one;
		zoneRef = zonePrefab.GetComponent<rZone> ();
		
		Singleton<cZoneHUD>.Instance.Open ();
		PushZoneView();
		
		Init();
	}
	
	public void PushZoneView ()
	{
		Singleton<cViewStack>.Instance.PushView (zonePrefab, Singleton<cZone>.Instance.Back, ViewScreen.FullScreen);
	}
	
	void Init ()
	{
		unlockedHubCount = 0;
		UpdateZoneMap ();
		FadeInZoneItems();
	}
	
	public void UpdateZoneMap ()
	{
		// Stops the glow loops from an earlier pass before the loop below starts new ones.
		DOTween.Kill (this);
		// The index i also indexes every per-hub list in zoneRef, so those lists need at least as
		// many entries as there are zone hubs.
		for (int i = 0; i < Singleton<cZone>.Instance.ZoneSpecificHubs.Count; i++)
		{
			mHub currentHub = Singleton<cZone>.Instance.ZoneSpecificHubs[i];
			zoneRef.hubNameLabel[i].text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(currentHub.MultiLingualItemName, currentHub.ItemName);
			
			foreach (mHub otherHubs in Singleton<cZone>.Instance.ZoneSpecificHubs)
			{
				// A root hub (ParentHub -1) matches on the first iteration and is never locked.
				// Any other hub matches only its parent; if no listed hub is the parent, no icon
				// method runs for it. Example: B's parent is A. If A is completed, B shows
				// unlocked, or completed if B is done. Otherwise B is locked.
				if (currentHub.ParentHub == -1 || currentHub.ParentHub == otherHubs.ItemID)
				{
					if (otherHubs.IsCompleted || currentHub.ParentHub == -1)
					{
						if (currentHub.IsCompleted)
							LoadCompletedHubIcon(i);
						else
							LoadUnlockedHubIcon(i, currentHub);
					}
					else
					{
						LoadLockedHubIcon(i);
					}
					// Stops at the first match so each hub is set up exactly once.
					break;
				}
			}		
		}
		UpdateHubPaths ();
	}
	
	void UpdateHubPaths ()
	{
		// One counted hub dims both paths to 0.39 and two light only path1. Zero or three or more
		// light both.
		if (unlockedHubCount == 1)
		{
			zoneRef.path1.alpha = 0.39f;
			zoneRef.path2.alpha = 0.39f;
		}
		else if (unlockedHubCount == 2)
		{
			zoneRef.path1.alpha = 1.0f;
			zoneRef.path2.alpha = 0.39f;
		}
		else
		{
			zoneRef.path1.alpha = 1.0f;
			zoneRef.path2.alpha = 1.0f;
		}
	}
	
	/* Animation & Command Methods */
	
	void FadeInZoneItems ()
	{
		Sequence fadeInSequence = DOTween.Sequence ();
		// The HUD fade-in is inserted at time 0, so it starts together with the 0.75 s map fade.
		fadeInSequence.Append (DOTween.ToAlpha (()=> zoneRef.mapItems.color, x=> zoneRef.mapItems.color = x, 1.0f, 0.75f))
						.InsertCallback (0.0f, Singleton<cZoneHUD>.Instance.FadeInZoneHUD).Play ();
	}
	
	/*************************
		Progress Map View
	***************************/
	
	//MARK:- Fade Methods
	
	public void FadeOutZoneItemsAndZoomOut() 
	{
		Sequence fadeOutSeq = DOTween.Sequence ();
		// The map fades out over 0.25 s with the HUD, then the continent map is shown and this
		// view is closed, in that order.
		fadeOutSeq.Append(DOTween.ToAlpha (()=> zoneRef.mapItems.color, x=> zoneRef.mapItems.color = x, 0.0f, 0.25f))
				.InsertCallback(0.0f, Singleton<cZoneHUD>.Instance.FadeOutZoneHUD)
				.AppendCallback(Singleton<cZone>.Instance.TakeToContinentMap)
				.AppendCallback (Close);
		fadeOutSeq.Play ();
	}
	
	/*************************
			Hub Methods
	***************************/
	
	private void LoadUnlockedHubIcon (int hubNumber, mHub currentHub)
	{
		unlockedHubCount++;
		NGUITools.SetActive (zoneRef.hubCompletedIconList[hubNumber].gameObject, false);
		NGUITools.SetActive (zoneRef.hubNameLabel[hubNumber].gameObject, true);
		NGUITools.SetActive (zoneRef.hubProgressBarHolderList[hubNumber].gameObject, true);
		NGUITools.SetActive (zoneRef.hubBlueGlowList[hubNumber].gameObject, true);
		zoneRef.hubButtonList[hubNumber].enabled = true;
		
		// Progress is completed quests divided by 10. For example, 4 quests give a 0.4 fill and,
		// after truncation, "40%".
		float questProgress = Singleton<cZone>.Instance.NumberOfQuestsCompleted (currentHub.ItemID) / 10f;
		zoneRef.hubProgressBarList[hubNumber].fillAmount = questProgress;
		
		int t_Integer = (int) (questProgress * 100);
		zoneRef.hubProgressPercentageLabelList[hubNumber].text = t_Integer + "%";
        
		FadeInOutBlueGlow(hubNumber);
	}
	
	private void FadeInOutBlueGlow(int hubNumber)
	{
		Sequence fadeSeq = DOTween.Sequence ();
		// The glow alternates between alpha 0.4 and 1 every 0.75 s and loops forever (-1) until
		// killed by id.
		fadeSeq.Append(DOTween.ToAlpha (()=> zoneRef.hubBlueGlowList[hubNumber].color, x=> zoneRef.hubBlueGlowList[hubNumber].color = x, 0.4f, 0.75f))
				.Append(DOTween.ToAlpha (()=> zoneRef.hubBlueGlowList[hubNumber].color, x=> zoneRef.hubBlueGlowList[hubNumber].color = x, 1.0f, 0.75f))
				.SetLoops(-1).SetId(this).Play();
	}
	
	private void LoadLockedHubIcon (int hubNumber)
	{
		NGUITools.SetActive (zoneRef.hubCompletedIconList[hubNumber].gameObject, false);
		zoneRef.hubButtonList[hubNumber].enabled = false;
		// Locked hubs only lose the completed icon, button input and icon opacity; labels and
		// progress bars keep their prefab state.
		zoneRef.hubIconList[hubNumber].alpha = 0.39f;
	}
	
	private void LoadCompletedHubIcon (int hubNumber)
	{
		// Completed hubs count toward path visibility just like unlocked ones.
		unlockedHubCount++;
		NGUITools.SetActive (zoneRef.hubBlueGlowList[hubNumber].gameObject, false);
		NGUITools.SetActive (zoneRef.hubNameLabel[hubNumber].gameObject, true);
		NGUITools.SetActive (zoneRef.hubCompletedIconList[hubNumber].gameObject, true);
		NGUITools.SetActive (zoneRef.hubProgressBarHolderList[hubNumber].gameObject, false);
		zoneRef.hubButtonList[hubNumber].enabled = true;
	}
	
	public void FadeOutZoneItems () 
	{
		Sequence fadeOutSeq = DOTween.Sequence ();
		// Same fade as FadeOutZoneItemsAndZoomOut, but it closes without going to the continent
		// map.
		fadeOutSeq.Append(DOTween.ToAlpha (()=> zoneRef.mapItems.color, x=> zoneRef.mapItems.color = x, 0.0f, 0.25f))
				.InsertCallback(0.0f, Singleton<cZoneHUD>.Instance.FadeOutZoneHUD)
				.AppendCallback (Close);
		fadeOutSeq.Play ();
	}
	
	public void Close ()
	{
		// zoneRef is cleared at the end, so a second Close does nothing.
		if (zoneRef != null)
		{
			Singleton<cZoneHUD>.Instance.Close ();
			
			Singleton<cViewStack>.Instance.PopView (zonePrefab);
			
			zonePrefab = null;
			// The tweens are killed before the object is destroyed, so the looping glows stop
			// touching its sprites.
			DOTween.Kill (this);
			Object.Destroy (zoneRef.gameObject);
			zoneRef = null;
			currentZone = null;
		}
	}
}
