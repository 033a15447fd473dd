/*
 * Holds the live-ops events built from the loading response and chooses which event screen and HUD
 * state to show. LoadLiveOpsEvents fills eventsDataLst and passes the same response to
 * cEventClaimReward. LaunchEvent and LoadEvent then branch on whether any events were loaded,
 * falling back to old claim rewards. LaunchEvent runs UpdateEventState first, which recomputes
 * each event's state from the game clock.
 */
using UnityEngine;
using System.Collections.Generic;

public class cEvent : Singleton<cEvent>
{
	public List<mEvent> eventsDataLst = new List<mEvent>();
	public int eventIndex ;
	public Dictionary<string,Texture> eventImagesCache;
	
	public void LoadLiveOpsEvents() {
		Dictionary<string, object> live3355 = GenericHelper.GetDictionary("i3355", Singleton<cLoading>.Instance.ecResponseDict);
		if(live3355 != null)
		{
			foreach(KeyValuePair<string, object> pair in live3355)
			{
				eventsDataLst.Add(new mEvent(pair, 60));
			}
		}
		Singleton<cEventClaimReward>.Instance.LoadUserRewards(Singleton<cLoading>.Instance.ecResponseDict);
	}
	
	public void LaunchEvent()
	{
		if (eventsDataLst.Count > 0) {
			UpdateEventState();
			Singleton<cLiveOpsHUD>.Instance.ShowEventOnHud(true);
		}
		else if(Singleton<cEventClaimReward>.Instance.oldClaimRewardList != null && Singleton<cEventClaimReward>.Instance.oldClaimRewardList.Count > 0)
			Singleton<cLiveOpsHUD>.Instance.ShowEventOnHud(false);
	}
	
	public void LoadEvent()
	{
		Singleton<cLiveOpsHUD>.Instance.StopChangeEventIconCoroutine();
		if (eventsDataLst != null && eventsDataLst.Count > 0){
			Singleton<cEventLeaderboard>.Instance.Open();
		}
		else 
			Singleton<cEventClaimReward>.Instance.OpenEventClaim();
	}

	public void UpdateEventState()
	{
		foreach (mEvent eventData in eventsDataLst)
		{
			// Check for Ended Event
			if (eventData.EndTime - (Singleton<cData>.Instance.GameData.GameTimer - Singleton<cData>.Instance.GameData.GameServerTimeAtSync) <= 0)
			{
				eventData.EventState = kLiveOps.EventState.Ended;
			}
			// Check for Started Event
			else if (eventData.StartTime - (Singleton<cData>.Instance.GameData.GameTimer - Singleton<cData>.Instance.GameData.GameServerTimeAtSync) <= 0)
			{
				eventData.EventState = kLiveOps.EventState.Started;
			}
			// Check for Announced Event
			else
			{
				eventData.EventState = kLiveOps.EventState.Announced;
			}	
		}
	}

	public mEvent GetCurrentEvent() {
		if (eventsDataLst != null)
			return eventsDataLst[eventIndex];
		else
			return null;
	}
}
