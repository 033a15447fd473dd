/*
 * Applies quest progress from a server response to the shared game data. It reads one nested
 * section of the response, then handles three optional sub-sections in turn. Each quest listed
 * gets its own data, and each hub and zone listed is marked completed. Every key is matched
 * against the game data's quest, hub or zone collection.
 */
using UnityEngine;
using System.Collections.Generic;

public class cQuestHelper : Singleton<cQuestHelper> {
	public cQuestHelper () {}
	
	private mGameData gameData;
	
	public void LoadQuestProgressData (Dictionary<string,object> ecResponseDict)
	{
		// The game data is read again on each call, so updates land on whatever data cData holds
		// at that moment.
		gameData = Singleton<cData>.Instance.GameData;
		Dictionary<string,object> dataResponseDict = GenericHelper.GetDictionary ("i3386", ecResponseDict);
		
		if (dataResponseDict != null)
		{
			Dictionary<string,object> questResponseDict = GenericHelper.GetDictionary ("i3152", dataResponseDict);
			if(questResponseDict != null)
			{
				foreach (KeyValuePair<string,object> pair in questResponseDict)
				{
					mQuest tempQuest = GenericHelper.GetValue<string,mQuest> (gameData.QuestItems, pair.Key);
					Dictionary<string,object> questData = GenericHelper.GetValue<string,object> (questResponseDict, pair.Key) as Dictionary<string,object>;
					tempQuest.UpdateQuestData (questData);
				}
			}
			
			Dictionary<string,object> completedHubResponseDict = GenericHelper.GetDictionary ("i3151", dataResponseDict);
			if(completedHubResponseDict != null)
			{
				foreach (KeyValuePair<string,object> pair in completedHubResponseDict)
				{
					mHub tempHub = GenericHelper.GetValue<string,mHub> (gameData.HubsItems, pair.Key);
					// Only the keys of this section are used; a hub's value is ignored and listing
					// it is enough to mark it complete.
					tempHub.UpdateIsHubCompleted (true);
				}
			}
			
			Dictionary<string,object> completedZoneResponseDict = GenericHelper.GetDictionary ("i3385", dataResponseDict);
			if(completedZoneResponseDict != null)
			{
				foreach (KeyValuePair<string,object> pair in completedZoneResponseDict)
				{
					mZone tempZone = GenericHelper.GetValue<string,mZone> (gameData.ZonesItems, pair.Key);
					// Zones are handled like hubs: presence of the key alone marks the zone
					// completed.
					tempZone.UpdateIsZoneCompleted (true);
				}
			}
		}
	}
}
