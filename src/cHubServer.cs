using System.Collections.Generic;

/// <summary>
/// Sends a quest attempt of the open hub and plays its answer: the new figures of the player and
/// the quest, the gold and experience drop, and for a mastered quest the chest, the reward panel
/// and, when the hub is completed too, the hub's rewards for the completion dialog.
/// </summary>
public class cHubServer : Singleton<cHubServer>
{
	private const string PERFORM_QUEST_URL_STRING = "job/perform_job/";

	private mQuest attemptedQuest;
	private mHero hubRewardHero;
	private mIsoObjectExt hubRewardItem;

	protected cHubServer ()
	{
	}

	public void PerformQuest (string continentID, string zoneID, string hubID, string questID)
	{
		attemptedQuest = GenericHelper.GetValue<string, mQuest> (Singleton<cData>.Instance.GameData.QuestItems, questID);
		string url = PERFORM_QUEST_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + continentID + "/" + zoneID + "/" + hubID + "/" + questID;
		Singleton<cServer>.Instance.SendGetRequest (url, PerformQuestComplete, PerformQuestFailed, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// A "5005" answer holds the user's figures (i4), the attempted quests' data (i3152), the
	/// rewarded gold and experience (i208, i209), whether the quest was mastered (i212) and the hub
	/// (i3150) or zone (i3387) completed, the heroes received (i3160) and a rewarded item (i207).
	/// </summary>
	public void PerformQuestComplete (Dictionary<string, object> responseDict)
	{
		Singleton<cHubMapPanelView>.Instance.StopProgressBar ();
		string responseCode = GenericHelper.GetString (kServer.GSI_TRAN_RESULT, responseDict);
		if (responseCode == null || !responseCode.Equals ("5005") || attemptedQuest == null) {
			PerformQuestFailed ();
			return;
		}

		Dictionary<string, object> userData = GenericHelper.GetDictionary (kServer.GSI_USER_DATA, responseDict);
		if (userData != null) {
			Singleton<cData>.Instance.UpdateUserData (userData, true);
		}
		Dictionary<string, object> questsDict = GenericHelper.GetDictionary (kServer.GSI_ATTEMPTED_JOBS, responseDict);
		if (questsDict != null) {
			foreach (KeyValuePair<string, object> pair in questsDict) {
				mQuest attempted = GenericHelper.GetValue<string, mQuest> (Singleton<cData>.Instance.GameData.QuestItems, pair.Key);
				if (attempted != null) {
					attempted.UpdateQuestData (pair.Value as Dictionary<string, object>);
				}
			}
		}

		int rewardedGold = GenericHelper.GetInt (kServer.GSI_REWARD_COINS, responseDict);
		int rewardedExp = GenericHelper.GetInt (kServer.GSI_REWARD_EXP, responseDict);
		bool isQuestMastered = GenericHelper.GetInt (kServer.GSI_JOB_NEW_MASTERY, responseDict) == 1;
		bool isHubCompleted = GenericHelper.GetInt (kServer.GSI_HUB_COMPLETE, responseDict) == 1;
		bool isZoneCompleted = GenericHelper.GetInt (kServer.GSI_ZONE_COMPLETE, responseDict) == 1;
		mHero rewardedHero = ReadHeroes (GenericHelper.GetDictionary (kServer.GSI_RECEIVED_HEROES, responseDict));
		mIsoObjectExt rewardedItem = ReadRewardItem (GenericHelper.GetInt (kServer.GSI_REWARD_ITEM, responseDict));

		mHub hub = Singleton<cHubMapPanel>.Instance.CurrentHub;
		if (isHubCompleted && hub != null) {
			hub.UpdateIsHubCompleted (true);
			hubRewardHero = rewardedHero;
			hubRewardItem = rewardedItem;
			Singleton<cZone>.Instance.CheckCompletion ();
		}
		if (isZoneCompleted && Singleton<cZone>.Instance.CurrentZone != null) {
			Singleton<cZone>.Instance.CurrentZone.UpdateIsZoneCompleted (true);
		}

		mQuest quest = attemptedQuest;
		Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress = isQuestMastered;
		Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress = true;
		Singleton<cHubHUD>.Instance.UpdateHubHUD ();
		Singleton<cHubMapPanelView>.Instance.PlayGoldDropAnimation (rewardedGold, rewardedExp, () => {
			Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress = false;
			Singleton<cHubHUD>.Instance.IsQuestAttemptCalculationInProgress = false;
			Singleton<cHubMapPanel>.Instance.UpdateQuests ();
			Singleton<cHubHUD>.Instance.UpdateLowerHUD (rewardedGold, rewardedExp, quest);
			if (isQuestMastered) {
				Singleton<cHubMapPanelView>.Instance.PlayChestDropAnimation (() => {
					Singleton<cQuestRewardPanel>.Instance.Open (isHubCompleted ? null : rewardedHero, rewardedGold, isHubCompleted);
				});
			} else {
				Singleton<cLevelUp>.Instance.CheckForLevelUp ();
			}
		});
	}

	public void PerformQuestFailed ()
	{
		Singleton<cHubMapPanelView>.Instance.StopProgressBar ();
		Singleton<cHubHUD>.Instance.IsQuestAttemptCalculationInProgress = false;
		Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress = false;
	}

	/// <summary>
	/// Heroes received are added to the player's heroes; the first one is the reward shown.
	/// </summary>
	private mHero ReadHeroes (Dictionary<string, object> heroesDictionary)
	{
		mHero firstHero = null;
		if (heroesDictionary == null) {
			return null;
		}
		foreach (KeyValuePair<string, object> entry in heroesDictionary) {
			Dictionary<string, object> heroDictionary = entry.Value as Dictionary<string, object>;
			string heroID = GenericHelper.GetString (kServer.GSI_ITEM_ID, heroDictionary);
			mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase> (Singleton<cData>.Instance.GameData.HeroBaseItems, heroID);
			if (heroBase == null) {
				continue;
			}
			mHero hero = new mHero (heroDictionary, heroBase, entry.Key);
			Singleton<cData>.Instance.PlayerData.HeroDictionary [entry.Key] = hero;
			Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment (hero.HeroID, 1);
			if (firstHero == null) {
				firstHero = hero;
			}
		}
		return firstHero;
	}

	/// <summary>
	/// A rewarded catalog item goes to the inventory (stackable, adding one to a held stack) or to
	/// storage; null when there is none.
	/// </summary>
	public mIsoObjectExt ReadRewardItem (int itemID)
	{
		if (itemID <= 0) {
			return null;
		}
		Dictionary<string, object> catalogItem = GenericHelper.GetValue<string, object> (Singleton<cData>.Instance.GameData.LiveCatalogDictionary, itemID.ToString ()) as Dictionary<string, object>;
		if (catalogItem == null) {
			return null;
		}
		mIsoObjectExt item = new mIsoObjectExt (catalogItem, itemID);
		item.OwnedCount = 1;
		mIsoObjectExt heldItem = Singleton<cInventory>.Instance.GetNonIsoItemFromInventoryObjectsDict (itemID, null);
		if (GenericHelper.IsStackableobject (item) && heldItem != null) {
			heldItem.OwnedCount += 1;
			item = heldItem;
		} else if (GenericHelper.IsStackableobject (item)) {
			Singleton<cInventory>.Instance.AddItemToInventory (item);
		} else {
			Singleton<cIso>.Instance.addToCurrentPlayerInventory (item);
		}
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment (item.ItemID, 1);
		return item;
	}

	public mHero HubRewardHero {
		get { return hubRewardHero; }
	}

	public mIsoObjectExt HubRewardItem {
		get { return hubRewardItem; }
	}
}
