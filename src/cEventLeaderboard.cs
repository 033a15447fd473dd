/*
 * Drives the event leaderboard screen. Open marks it open, requests data from
 * cEventLeaderboardServer and opens the view. The server's success handler stores responseDict and
 * userQualifiedEventDict, then calls LoadEvent. LoadEvent shows prizes for an announced event and
 * the ranked list otherwise, then lets cEventClaimReward show any pending reward. ChangeEvent
 * switches cEvent's current index and reloads the same way.
 */
using UnityEngine;
using System.Collections.Generic;

#region cEventLeaderboard is responsible for managing the event leaderboard.
public class cEventLeaderboard : Singleton<cEventLeaderboard>
{
	public List<mEventLeaderboard> playerList;
	public mEventLeaderboard 	   userEventData;
	public int						playerPosition;
	public Dictionary<string, object> eventsLeaderboardDict;

	/// <summary>
	/// Player lists keyed by EventId, taken from the server reply; null until the first reply
	/// arrives.
	/// </summary>
	public Dictionary<string, object> responseDict = null;
	/// <summary>
	/// Entries keyed by EventId for events the player qualified in, holding the player's score and
	/// position.
	/// </summary>
	public Dictionary<string, object> userQualifiedEventDict = null;

	public bool isOpen = false;
	/// <summary>
	/// Lets the qualified tag be set once per opening; Close sets it back to true.
	/// </summary>
	public bool isFirstTimeLoadEvent = true;

	// Open leaderboard.
	public void Open()
	{
		isOpen = true;
		Singleton<cEventLeaderboardServer>.Instance.GetEventLeaderboard();
		Singleton<cEventLeaderboardView>.Instance.Open();
	}

	// Load current event.
	public void LoadEvent()
	{
		mEvent eventData = Singleton<cEvent>.Instance.GetCurrentEvent();
		if(eventData.EventState == kLiveOps.EventState.Announced)
		{
			LoadEventPrizes();
		}
		else
		{
			LoadEventLeaderboard();
		}

		Singleton<cEventClaimReward>.Instance.OpenEventClaim();
		
		if(isFirstTimeLoadEvent)
		{
			isFirstTimeLoadEvent = false;
			Singleton<cEventLeaderboardView>.Instance.SetUserQualifiedTag();
		}

	}

	// Change event on top.
	public void ChangeEvent(int eventNo)
{
		Singleton<cEvent>.Instance.eventIndex = eventNo;
		Singleton<cLiveOpsHUD>.Instance.UpdateEventTimer();

		if(Singleton<cEvent>.Instance.GetCurrentEvent().EventState == kLiveOps.EventState.Ended)
		{
			Singleton<cLiveOpsHUD>.Instance.SetLabelIfRewardClaimed();
		}

		LoadEvent();
		Singleton<cEventLeaderboardView>.Instance.SetEventLst(false);
		Singleton<cEventLeaderboardView>.Instance.LoadEventDetail();
	}

	// Load event leaderboard and create dictionaries from response.
	public void LoadEventLeaderboard()
	{
		// Looks up the current event's list by its EventId; when that list is missing or empty,
		// prizes are shown instead.
		List<object>_eventLeaderboardList = GenericHelper.GetList(Singleton<cEvent>.Instance.GetCurrentEvent().EventId,responseDict);
		playerList = new List<mEventLeaderboard>();
		userEventData = null;
		bool isUserListed = false;
		if(_eventLeaderboardList != null && _eventLeaderboardList.Count > 0)
		{
			for(int i = 0; i < _eventLeaderboardList.Count; i++)
			{
				Dictionary<string, object> userDict = _eventLeaderboardList[i] as Dictionary<string, object>;
				mEventLeaderboard user = new mEventLeaderboard(userDict);

				// Rows with the player's own name are left out, because the player's row is
				// rebuilt below from local data.
				if(user.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName))
				{
					isUserListed = true;
				}
				else
				{
					playerList.Add(user);
				}
			}

			// The player's row is added only when the qualified dictionary has this event; its
			// score and position come from that entry, and playerPosition keeps the position.
			if(Singleton<cEventLeaderboard>.Instance.userQualifiedEventDict!=null && userQualifiedEventDict.ContainsKey(Singleton<cEvent>.Instance.GetCurrentEvent().EventId))
			{
				Dictionary<string, object>_userInfo = new Dictionary<string, object>();
				_userInfo.Add("i28", Singleton<cData>.Instance.PlayerData.Level);
				_userInfo.Add("i3245", Singleton<cData>.Instance.PlayerData.HonourPts);
				_userInfo.Add("i31", Singleton<cData>.Instance.PlayerData.PlayerName);				
				_userInfo.Add("i3457", Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
				_userInfo.Add("i3461", Singleton<cData>.Instance.PlayerData.CurrentLeague);				
				string allianceName = string.Empty;
				if(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName != null)
				{
					allianceName = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
				}
				_userInfo.Add("i452",allianceName);
				
				userEventData = new mEventLeaderboard(_userInfo);

				Dictionary<string, object> userEventDict = GenericHelper.GetDictionary(Singleton<cEvent>.Instance.GetCurrentEvent().EventId, userQualifiedEventDict);
				userEventData.Score 	  = GenericHelper.GetInt("i3379", userEventDict);
				userEventData.UserPosition= GenericHelper.GetInt("i3376", userEventDict);		
				playerPosition = userEventData.UserPosition;
				playerList.Add(userEventData);
			}
			SortPlayerListOnPoints();
			Singleton<cEventLeaderboardView>.Instance.PopulateScrollView();
		}
		else
		{
			LoadEventPrizes();
		}
	}

	private void SortPlayerListOnPoints()
	{
		// Sorts by Score from high to low by comparing b with a, so scores 10, 40, 25 become 40,
		// 25, 10; List.Sort is not stable, so equal scores may swap.
		playerList.Sort((mEventLeaderboard a, mEventLeaderboard b) => 
		                {
			int playerPoints = b.Score.CompareTo(a.Score);
			return playerPoints;
		});
	}

	public void LoadEventPrizes()
	{
		Singleton<cEventLeaderboardView>.Instance.LoadEventPrizes();
	}

	// Set the next event time.
	public void SetEventTime(string formattedTime)
	{
		Singleton<cEventLeaderboardView>.Instance.SetEventTime(formattedTime);
	}

	// Open event official Facebook page.
	public void OpenEventFacebookPage()
	{
		Application.OpenURL(Singleton<cEvent>.Instance.GetCurrentEvent().FbURL);
	}

	// Open selected prize item.
	public void OpenHeroDetailView(int index)
	{
		mEventPrize eventPrize = Singleton<cEvent>.Instance.GetCurrentEvent().EventTopPrizesList[index];
		// Only prize type 4 opens a detail view, built from PrizeHero with no instance data and
		// placed at the local position of the card background's parent.
		if(eventPrize.PrizeType == 4)
		{
			mHero hero = new mHero(null, eventPrize.PrizeHero, null);
			Singleton<cHeroDetailView>.Instance.Open(hero, Singleton<cEventLeaderboardView>.Instance.eventLeaderboardRef.eventPrizeCardBg[index].transform.parent.localPosition);
		}
	}

	// Close leaderboard.
	public void Close()
	{
		// Resetting the first-load flag makes the next opening set the qualified tag again.
		isOpen = false;
		isFirstTimeLoadEvent = true;
		Singleton<cEventLeaderboardView>.Instance.Close();
		Singleton<cLiveOpsHUD>.Instance.StartChangeEventIconCoroutine();
	}
}
#endregion
