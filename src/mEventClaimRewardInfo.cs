/*
 * Describes one claimable event reward from the server. The entry key is the reward id, and the
 * value dictionary supplies the event id, the player's rank, the localized event name, two image
 * names and an end time stamp. After reading those fields, the constructor asks the
 * cWebTextureUpdates singleton to search its cache for the title and HUD images.
 */
using UnityEngine;
using System.Collections.Generic;

public class mEventClaimRewardInfo : MonoBehaviour {

	private string rewardId, eventId;
	private Dictionary<string,object> eventName;
	private string eventTitleImage;
	private string hudImage;
	private int playerRank;
	private int eventEndTimeStamp;

	public mEventClaimRewardInfo (KeyValuePair<string,object> eventRewardDict) {
		Dictionary<string,object> eventRewardDictionary = eventRewardDict.Value as Dictionary<string,object>;
		this.RewardId = eventRewardDict.Key;
		this.EventId = GenericHelper.GetString ("i682", eventRewardDictionary);
		this.PlayerRank = GenericHelper.GetInt ("i3376", eventRewardDictionary);
		// EventName holds the localized name dictionary, not a string. Title, title image, HUD
		// image and end stamp use the same keys as mEvent, so a reward's data lines up with its
		// event's data.
		this.eventName = GenericHelper.GetDictionary ("i3434", eventRewardDictionary);
		this.EventTitleImage = GenericHelper.GetString ("i3357", eventRewardDictionary);
		this.HudImage =  GenericHelper.GetString ("i3356", eventRewardDictionary);
		this.EventEndTimeStamp = GenericHelper.GetInt ("i59", eventRewardDictionary);

		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (EventTitleImage);
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (HudImage);
	}

	public string RewardId {
		get {
			return rewardId;
		}
		set {
			rewardId = value;
		}
	}

	public string EventId {
		get {
			return eventId;
		}
		set {
			eventId = value;
		}
	}

	public Dictionary<string, object> EventName {
		get {
			return eventName;
		}
		set {
			eventName = value;
		}
	}

	public int PlayerRank {
		get {
			return playerRank;
		}
		set {
			playerRank = value;
		}
	}

	public int EventEndTimeStamp {
		get {
			return eventEndTimeStamp;
		}
		set {
			eventEndTimeStamp = value;
		}
	}

	public string EventTitleImage {
		get {
			return eventTitleImage;
		}
		set {
			eventTitleImage = value;
		}
	}

	public string HudImage {
		get {
			return hudImage;
		}
		set {
			hudImage = value;
		}
	}
}
	

/*
 * rewardId - player rewardId,
 * eventName - Name Dictionary
 * eventId - event id,
 * playerRank - players rank in this event
 * eventTitleImage - title image for cards, 
 */
