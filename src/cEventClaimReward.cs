/*
 * Keeps a queue of event rewards the player can still claim and takes the player through claiming
 * them one at a time. LoadUserRewards fills userClaimRewardList from a server reply. It also
 * copies each reward whose event is no longer in cEvent's list into oldClaimRewardList.
 * OpenEventClaim shows the reward at claimRewardIndex, and ClaimRewardOnServer asks
 * cEventClaimRewardServer to claim it. That server's reply reaches
 * EventClaimRewardCompleteOnServer, which adds items and heroes to player data and opens a summary
 * panel with CheckNextRewardToClaim as its callback; that callback drops the claimed reward and
 * shows the next one or closes.
 */
using System;
using System.Collections.Generic;

#region cEventClaimReward is responsible for managing user rewards.
public class cEventClaimReward : Singleton<cEventClaimReward>
{
	/// <summary>
	/// Rewards still to claim, kept unique by RewardId; stays null until a reply holds at least one
	/// reward.
	/// </summary>
	public List<mEventClaimRewardInfo> userClaimRewardList = null;
	/// <summary>
	/// Loaded rewards whose event is no longer current; Close checks whether any remain.
	/// </summary>
	public List<mEventClaimRewardInfo> oldClaimRewardList = null;
	/// <summary>
	/// Set while a claim request is in flight; within this class it is cleared only in
	/// CheckNextRewardToClaim.
	/// </summary>
	public bool 		isClaimingReward = false;
	public bool 		isOpen 			 = false;

	private int 		 rewardGems 	  =	0;
	private List<mHero>  rewardHeroList;
	private List<mIsoObjectExt>rewardItems = null;
	/// <summary>
	/// One key per claimed reward, built as EventId followed by EventEndTimeStamp, e.g. id "e1"
	/// with end stamp 500 gives "e1500".
	/// </summary>
	public List<string> claimedRewardList = null;
	/// <summary>
	/// Position in userClaimRewardList of the reward being shown and claimed; this class only reads
	/// it.
	/// </summary>
	public int 			claimRewardIndex  =	0;

	// Load user's rewards from the server.
	public void LoadUserRewards(Dictionary<string, object> responseDict)
	{
		// Each entry of this dictionary becomes one reward; if the dictionary is missing, both
		// lists are left as they were.
		Dictionary<string, object> rewardLeaderboardDict = GenericHelper.GetDictionary("i3375", responseDict);
		if(rewardLeaderboardDict!=null)
		{
			foreach(KeyValuePair<string, object> reward in rewardLeaderboardDict)
			{
				mEventClaimRewardInfo _rewardInfo = new mEventClaimRewardInfo(reward);
				if(userClaimRewardList == null)
				{
					userClaimRewardList = new List<mEventClaimRewardInfo>();
				}
				// A reward already queued with the same RewardId is skipped, so loading the same
				// reply twice adds nothing.
				if(!ContainsEvent(userClaimRewardList, _rewardInfo.RewardId))
				{
					userClaimRewardList.Add(_rewardInfo);
				}

				// A reward counts as expired unless a current event matches both its EventId and
				// its EventEndTimeStamp; the same id with a different end stamp still counts as
				// expired.
				if(Singleton<cEvent>.Instance.eventsDataLst!=null && Singleton<cEvent>.Instance.eventsDataLst.Count > 0)
				{
					bool isEventExpired = true;
					foreach(mEvent _event in Singleton<cEvent>.Instance.eventsDataLst)
					{
						if(_event.EventId == _rewardInfo.EventId && _event.EventEndTimeStamp == _rewardInfo.EventEndTimeStamp)
						{
							isEventExpired = false;
							break;

						}
					}

					if(isEventExpired)
					{
						if(oldClaimRewardList == null)
						{
							oldClaimRewardList = new List<mEventClaimRewardInfo>();
						}
						if(!ContainsEvent(oldClaimRewardList,_rewardInfo.RewardId))
						{
							oldClaimRewardList.Add(_rewardInfo);
						}
					}
				}
				else
				{
					// With no current events at all, every loaded reward is treated as expired.
					if(oldClaimRewardList == null)
					{
						oldClaimRewardList = new List<mEventClaimRewardInfo>();
					}
					if(!ContainsEvent(oldClaimRewardList,_rewardInfo.RewardId))
					{
						oldClaimRewardList.Add(_rewardInfo);
					}
				}
			}

			// Shows the first reward at once only when the leaderboard screen is open and the
			// claim view is not; otherwise cEventLeaderboard.LoadEvent opens it later.
			if(Singleton<cEventLeaderboard>.Instance.isOpen && !isOpen)
			{
				OpenEventClaim();
			}
		}
	}

	// Open the claim rewards count wise.
	public void OpenEventClaim()
	{
		// Does nothing on a null or empty queue; a repeat call reuses the open dialog and replays
		// its tween.
		if(userClaimRewardList!=null && userClaimRewardList.Count > 0)
		{
			isOpen = true;
			Singleton<cEventClaimRewardView>.Instance.Open(userClaimRewardList[claimRewardIndex]);
		}
	}

	// Check the next reward in queue and close claim on no reward left.
	public void CheckNextRewardToClaim()
	{
		// Also drops the claimed reward from oldClaimRewardList so Close can tell whether expired
		// rewards remain; needs a non-empty queue and a valid index.
		if(oldClaimRewardList!=null && oldClaimRewardList.Count > 0 && oldClaimRewardList.Contains(userClaimRewardList[claimRewardIndex]))
		{
			oldClaimRewardList.Remove(userClaimRewardList[claimRewardIndex]);
		}
		// Removing the current entry shifts the next reward into its place, so the following
		// OpenEventClaim shows it.
		userClaimRewardList.RemoveAt(claimRewardIndex);
		isClaimingReward = false;

		if(userClaimRewardList.Count > 0)
		{
			OpenEventClaim();
		}
		else
		{
			Close();
		}
	}

	// Send claim request to the server.
	public void ClaimRewardOnServer()
	{
		// A second call before the claim finishes does nothing, so one reward is not requested
		// twice.
		if(isClaimingReward==false)
		{
			isClaimingReward = true;
			Singleton<cEventClaimRewardServer>.Instance.EventClaimReward(userClaimRewardList[claimRewardIndex].RewardId);
		}
	}

	// After a successful main server reply, load out reward.
	public void EventClaimRewardCompleteOnServer(Dictionary<string, object> responseDict)
	{
		if(claimedRewardList == null)
		{
			claimedRewardList = new List<string>();
		}
		if(!claimedRewardList.Contains(userClaimRewardList[claimRewardIndex].EventId + userClaimRewardList[claimRewardIndex].EventEndTimeStamp))
		{
			claimedRewardList.Add(userClaimRewardList[claimRewardIndex].EventId + userClaimRewardList[claimRewardIndex].EventEndTimeStamp);
		}

		// Both gem values are only handed to the summary panel; this method does not add them to
		// player data.
		Dictionary<string, object> rewardDict = GenericHelper.GetDictionary("i66", responseDict);

		int eventGems = GenericHelper.GetInt("i17", rewardDict);
		int currentEventGems = GenericHelper.GetInt("i22", rewardDict);

		// Reset so that a claim without items or heroes does not show the previous claim's
		// rewards.
		rewardItems = null;
		rewardHeroList = null;
		Dictionary<string, object> eventItems = GenericHelper.GetDictionary("i62", rewardDict);
		if(eventItems!=null && eventItems.Count > 0)
		{
			// Filled only when the reply has items; otherwise the list stays null for this claim.
			// The same holds for rewardHeroList.
			rewardItems = new List<mIsoObjectExt>();
			foreach (KeyValuePair<string, object> _if in eventItems) {
				Dictionary<string, object> _ifDict = (_if.Value as Dictionary<string, object>);

				// The type id selects the item's entry in LiveCatalogDictionary, and the reply key
				// becomes its InstanceId.
				int _typeId = GenericHelper.IntValue(GenericHelper.GetValue<string, object>(_ifDict, "i57"));

				Dictionary<string, object> _catalogDict = GenericHelper.GetValue<string,object> (Singleton<cData>.Instance.GameData.LiveCatalogDictionary, _typeId.ToString ()) as Dictionary<string,object>;
				mIsoObjectExt _item  = new mIsoObjectExt (_catalogDict, _typeId);
				_item.InstanceId 	= _if.Key.ToString ();
				_item.TimeStamp 	= GenericHelper.IntValue(GenericHelper.GetValue<string, object>(_ifDict, "i59"));
				_item.OwnedCount 	= GenericHelper.IntValue(GenericHelper.GetValue<string, object>(_ifDict, "i67"));

				// If stackable add to inventory list.
				if(GenericHelper.IsStackableobject(_item))
				{
					Singleton<cInventory>.Instance.AddItemToInventory(_item);
				}
				else
				{
					// Non-stackable items are marked stored and recorded in the inventory object
					// dictionary, the player's iso inventory, the per-item counter by OwnedCount
					// and the stored-reward list.
					_item.IsStored = true;
					Singleton<cInventory>.Instance.AddItemToInventoryObjectsDict(_item);
					Singleton<cIso>.Instance.addToCurrentPlayerInventory(_item);
					Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(_item.ItemID,_item.OwnedCount);
					Singleton<cData>.Instance.PlayerData.AddRewardToStoredRewardList (_item.ItemID.ToString ());
				}

				rewardItems.Add(_item);
			}
		}

		// Each hero is built from its HeroBaseItems entry by type id and stored in HeroDictionary
		// under the reply key; Dictionary.Add throws if that key already exists.
		Dictionary<string, object> userHeroes = GenericHelper.GetDictionary("i3160", rewardDict); ;
		if(userHeroes!=null && userHeroes.Count > 0)
		{
			rewardHeroList = new List<mHero>();
			foreach(KeyValuePair<string, object> hero in userHeroes)
			{
				Dictionary<string, object> heroDict = hero.Value as Dictionary<string, object>;
				string typeId= GenericHelper.GetString("i57", heroDict);
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, typeId);

				mHero newHero = new mHero(heroDict, heroBase, hero.Key.ToString()) ;
				rewardHeroList.Add(newHero);
				Singleton<cData>.Instance.PlayerData.HeroDictionary.Add(hero.Key.ToString(), newHero);
			}
		}

		Singleton<cItemPackBoughtPanelView>.Instance.Open(currentEventGems, eventGems, rewardHeroList, rewardItems, CheckNextRewardToClaim);
	}

	/// <summary>
	/// Linear scan by RewardId; a null list throws, so callers create the list first.
	/// </summary>
	public bool ContainsEvent(List<mEventClaimRewardInfo> list, string Id)
	{
		foreach(mEventClaimRewardInfo reward in list)
		{
			if(reward.RewardId == Id)
			{
				return true;
			}
		}
		return false;
	}

	// Close event claim view.
	public void Close()
	{
		// Hides the event icon only when no events remain, and sets isLiveEvent only when no
		// expired rewards are left.
		isOpen = false;
		if(Singleton<cEvent>.Instance.eventsDataLst == null || Singleton<cEvent>.Instance.eventsDataLst.Count == 0)
		{
			Singleton<cLiveOpsHUD>.Instance.HideEventIcon();
		}
		if(oldClaimRewardList == null || oldClaimRewardList.Count == 0)
		{
			Singleton<cLiveOpsHUD>.Instance.isLiveEvent = true;
		}
		Singleton<cEventClaimRewardView>.Instance.Close();
	}
}
#endregion
