/*
 * Fetches the user's quest progress for one zone and applies it. GetQuestData stores the game data
 * and sends a GET request, with the two handlers below as callbacks. The completion handler relies
 * on that stored game data, so it must only run after GetQuestData. It updates quests, marks
 * completed hubs, then redraws the zone map if the continent view is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class cZoneServer : Singleton<cZoneServer> {
	protected cZoneServer () {}
	
	const string USER_QUESTS_URL_STRING = "job/get_user_jobs/";
	
	private mGameData gameData;
	
	public void GetQuestData (int zoneID)
	{
		gameData = Singleton<cData>.Instance.GameData;
		// For example, UniqueId "u7" and zoneID 3 give "job/get_user_jobs/u7/3".
		string url = USER_QUESTS_URL_STRING + gameData.UniqueId + "/" + zoneID;
		Singleton<cServer>.Instance.SendGetRequest (url, GetQuestDataComplete, GetQuestDataFailed, kServer.REQUEST_TYPE.None, false);
	}
	
	public void GetQuestDataComplete (Dictionary<string,object> responseDict)
	{
		string responseCode = GenericHelper.GetString ("i8", responseDict);
		// Any other response code, or none, leaves the game data untouched and skips the map
		// reload.
		if (responseCode != null && responseCode.Equals ("5005"))
		{
			Dictionary<string, object> dataDict = GenericHelper.GetDictionary ("i3139", responseDict);
			if (dataDict != null)
			{
				Dictionary<string,object> questDict = GenericHelper.GetDictionary ("i3152", dataDict);
				if (questDict != null)
				{
					foreach (KeyValuePair<string,object> pair in questDict)
					{
						mQuest tempQuest = GenericHelper.GetValue<string,mQuest> (gameData.QuestItems, pair.Key);
						// The quest's data is read straight from the pair's value; a value that is
						// not a dictionary becomes null here.
						Dictionary<string,object> questData = pair.Value as Dictionary<string,object>;
						tempQuest.UpdateQuestData (questData);
					}
				}
				Dictionary<string,object> completedHubsDict = GenericHelper.GetDictionary ("i3151", dataDict);
				if (completedHubsDict != null)
				{
					foreach (KeyValuePair<string,object> pair in completedHubsDict)
					{
						mHub tempHub = GenericHelper.GetValue<string,mHub> (gameData.HubsItems, pair.Key);
						tempHub.UpdateIsHubCompleted (true);
					}
				}
			}
			
			// The reload runs whenever the code matched, even if the data section was missing.
			if (Singleton<cContinent>.Instance.IsContinentOpen)
				Singleton<cZone>.Instance.LoadZoneMap();
		}
	}
	
	/// <summary>
	/// A failed request is ignored, and no state changes.
	/// </summary>
	public void GetQuestDataFailed ()
	{
	}
}
