/*
 * Rebuilds the iso world and saves state on quit. The world is torn down, then recreated, and the
 * right HUD is chosen for spy mode or normal play. On quit, hub and zone prefs are reset. Pending
 * iso object edits are merged into one dictionary keyed by instance id and stored in prefs.
 * ClearIsoEditedObjects deletes that stored key and empties the in-memory edits.
 */
using System.Collections.Generic;
using UnityEngine;

public class cGame : Singleton<cGame>
{
	protected cGame () : base ()
	{
	}

	public void CreateAndDestroyIsoWorld ()
	{
		// Denizens are removed before the iso world is destroyed, and both HUDs are shut before
		// the new world is created.
		Singleton<SNSLoader>.Instance.Show (false);
		Singleton<cDenizenMap>.Instance.DestroyDenizens ();
		Singleton<cIso>.Instance.DestroyIsoWorld ();
		Singleton<cHUD>.Instance.DisableHud ();
		Singleton<cSpyHUD>.Instance.Close ();
		Singleton<cIso>.Instance.CreateIsoWorld ();

		if (Singleton<cData>.Instance.GameData.IsSpyMode) {
			gState.world.isoCamera.GetComponent<Camera> ().enabled = true;
			Singleton<cSpyHUD>.Instance.Open (Singleton<cIso>.Instance.spyState);
		} else if (!(Singleton<cDominion>.Instance.isOpen || Singleton <cChat>.Instance.chatPanelState == kChat.ChatPanelSates.ChatOpen)) {
			Singleton<cHUD>.Instance.EnableHud ();
		}
	}

	public void SaveStateOnQuit ()
	{
		Singleton<cPlayerPrefs>.Instance.CurrentHub = 0;
		Singleton<cPlayerPrefs>.Instance.CurrentZone = 0;
		Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = false;
		Dictionary<string, object> editObjectsDict = EditedObjectsToDictionary (Singleton<cIso>.Instance.updateObjectsDictionary);
		// A null result, meaning no game data or nothing pending, leaves BatchEditObjects as it
		// was before saving.
		if (editObjectsDict != null) {
			Singleton<cPlayerPrefs>.Instance.BatchEditObjects = editObjectsDict;
		}
		Singleton<cPlayerPrefs>.Instance.SavePrefs ();
	}

	public Dictionary<string, object> EditedObjectsToDictionary (Dictionary<string, object> dict)
	{
		Dictionary<string, object> tempDict = null;

		if (Singleton<cData>.Instance.GameData == null) {
			return null;
		}

		if ((Singleton<cData>.Instance.GameData.IsoEditedObjects != null) && Singleton<cData>.Instance.GameData.IsoEditedObjects.Count > 0) {
			// tempDict is the game data's own dictionary, not a copy, so the loop below writes
			// straight into IsoEditedObjects.
			tempDict = Singleton<cData>.Instance.GameData.IsoEditedObjects;
		}

		if (dict != null && dict.Count > 0) {
			if (tempDict == null) {
				tempDict = new Dictionary<string, object> ();
			}

			// Each value is cast to mIsoObjectExt by the foreach, so any other value type throws
			// InvalidCastException.
			foreach (mIsoObjectExt obj in dict.Values) {
				Dictionary<string, object> localDictionary = new Dictionary<string, object> ();

				// A stored object is off the map: it goes as stored, with no place.
				if (obj.IsStored) {
					tempDict [obj.InstanceId] = new Dictionary<string, object> () { { kServer.CW_IS_STORED, 1 }, { "regionId", obj.RegionID } };
					continue;
				}

				// Example: if IsoEditedObjects holds "A" at its old spot and dict holds "A" moved
				// to (3,0,5), the result maps "A" to x 3, y 0, z 5 with its flip and region.
				localDictionary.Add ("x", (obj.IsoUserData as IsoObject).locationOnMap.x);
				localDictionary.Add ("y", (obj.IsoUserData as IsoObject).locationOnMap.y);
				localDictionary.Add ("z", (obj.IsoUserData as IsoObject).locationOnMap.z);
				localDictionary.Add ("flipped", (obj.IsoUserData as IsoObject).flipped);
				localDictionary.Add ("regionId", obj.RegionID);

				// Entries from dict always replace older ones with the same instance id.
				if (tempDict.ContainsKey (obj.InstanceId)) {
					tempDict [obj.InstanceId] = localDictionary;
				} else {
					tempDict.Add (obj.InstanceId, localDictionary);
				}

			}
		}

		return tempDict;
	}

	public void ClearIsoEditedObjects ()
	{
		Singleton<cPlayerPrefs>.Instance.DeletePrefKey ("BATCH_EDIT_OBJECTS");
		if (Singleton <cData>.Instance.GameData.IsoEditedObjects != null) {
			Singleton <cData>.Instance.GameData.IsoEditedObjects.Clear ();
		}
	}
}
