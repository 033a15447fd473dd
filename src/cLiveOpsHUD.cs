using System.Collections;
using UnityEngine;

/// <summary>
/// The live-ops icons of the HUD: the event icon with its countdown (each event in turn when there
/// are several), the gem sale and item pack icons in the special slot with their timers, and their
/// banners on the market button.
/// </summary>
public class cLiveOpsHUD : Singleton<cLiveOpsHUD>
{
	/// <summary>
	/// True while the event icon stands for the live events; false while it only offers the rewards
	/// of events that have gone.
	/// </summary>
	public bool isLiveEvent = true;

	private Coroutine changeEventIconCoroutine;
	private Coroutine eventTimerCoroutine;

	protected cLiveOpsHUD()
	{
	}

	/// <summary>
	/// At HUD start the live-ops icons and banners are hidden until the event launch and the
	/// priority queues show them; the event countdown then runs once a second.
	/// </summary>
	public void SetLiveOpsTimers()
	{
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.eventIcon, false);
		NGUITools.SetActive(hudRefs.salesIcon, false);
		NGUITools.SetActive(hudRefs.itemPackIcon, false);
		ShowSalesBanner(false);
		ShowItemPackBanner(false);
		UpdateSalesTimer();
		UpdateItemPackTimer();
		if (eventTimerCoroutine == null)
		{
			eventTimerCoroutine = StartCoroutine(EventTimer());
		}
	}

	private IEnumerator EventTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (isLiveEvent && Singleton<cHUD>.Instance.hudRefs.eventIcon.activeSelf)
			{
				UpdateEventTimer();
			}
		}
	}

	#region Event icon

	public void ShowEventOnHud(bool isLiveEvent)
	{
		this.isLiveEvent = isLiveEvent;
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.eventIcon, true);
		if (isLiveEvent)
		{
			ShowCurrentEventIcon();
			StartChangeEventIconCoroutine();
		}
		else
		{
			// Only rewards of gone events are left: the icon offers the first of them.
			mEventClaimRewardInfo reward = Singleton<cEventClaimReward>.Instance.oldClaimRewardList[0];
			hudRefs.eventIconTexture.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(reward.HudImage);
			NGUITools.SetActive(hudRefs.eventTimer.gameObject, false);
			NGUITools.SetActive(hudRefs.eventIconCompleteLbl.gameObject, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_CLAIM", hudRefs.eventIconCompleteLbl);
		}
	}

	public void HideEventIcon()
	{
		StopChangeEventIconCoroutine();
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.eventIcon, false);
	}

	private void ShowCurrentEventIcon()
	{
		mEvent eventData = CurrentEvent();
		if (eventData == null)
		{
			return;
		}
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		hudRefs.eventIconTexture.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(eventData.HudImage);
		if (hudRefs.eventIconTweenAlpha != null)
		{
			hudRefs.eventIconTweenAlpha.ResetToBeginning();
			hudRefs.eventIconTweenAlpha.PlayForward();
		}
		UpdateEventTimer();
	}

	/// <summary>
	/// The countdown of the current event: to its start while announced, to its end while running.
	/// An open event leaderboard shows the same time.
	/// </summary>
	public void UpdateEventTimer()
	{
		mEvent eventData = CurrentEvent();
		if (eventData == null)
		{
			return;
		}
		Singleton<cEvent>.Instance.UpdateEventState();
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		bool isEnded = eventData.EventState == kLiveOps.EventState.Ended;
		NGUITools.SetActive(hudRefs.eventTimer.gameObject, !isEnded);
		NGUITools.SetActive(hudRefs.eventIconCompleteLbl.gameObject, isEnded);
		string formattedTime;
		if (isEnded)
		{
			SetLabelIfRewardClaimed();
			formattedTime = hudRefs.eventIconCompleteLbl.text;
		}
		else
		{
			int elapsed = Singleton<cData>.Instance.GameData.GameTimer - Singleton<cData>.Instance.GameData.GameServerTimeAtSync;
			int target = (eventData.EventState == kLiveOps.EventState.Announced) ? eventData.StartTime : eventData.EndTime;
			formattedTime = GenericHelper.GetTimeFormat(target - elapsed);
			hudRefs.eventTimer.text = formattedTime;
		}
		if (Singleton<cEventLeaderboard>.Instance.isOpen)
		{
			Singleton<cEventLeaderboard>.Instance.SetEventTime(formattedTime);
		}
	}

	/// <summary>
	/// An ended event's icon says whether its reward has been claimed this session.
	/// </summary>
	public void SetLabelIfRewardClaimed()
	{
		mEvent eventData = CurrentEvent();
		if (eventData == null)
		{
			return;
		}
		bool isClaimed = Singleton<cEventClaimReward>.Instance.claimedRewardList != null
			&& Singleton<cEventClaimReward>.Instance.claimedRewardList.Contains(eventData.EventId + eventData.EventEndTimeStamp);
		Singleton<cLocale>.Instance.SetLabelString(isClaimed ? "KEY_REWARD_CLAIMED" : "KEY_EVENT_ENDED", Singleton<cHUD>.Instance.hudRefs.eventIconCompleteLbl);
	}

	public void StartChangeEventIconCoroutine()
	{
		if (!isLiveEvent || !Singleton<cHUD>.Instance.hudRefs.eventIcon.activeSelf)
		{
			return;
		}
		ShowCurrentEventIcon();
		if (changeEventIconCoroutine == null)
		{
			changeEventIconCoroutine = StartCoroutine(ChangeEventIcon());
		}
	}

	public void StopChangeEventIconCoroutine()
	{
		if (changeEventIconCoroutine != null)
		{
			StopCoroutine(changeEventIconCoroutine);
			changeEventIconCoroutine = null;
		}
	}

	/// <summary>
	/// Moves the current event on in turn, so a tap on the icon opens the event it shows.
	/// </summary>
	private IEnumerator ChangeEventIcon()
	{
		while (true)
		{
			yield return new WaitForSeconds(kLiveOps.EVENT_ICON_CHANGE_INTERVAL);
			int count = Singleton<cEvent>.Instance.eventsDataLst.Count;
			if (count > 1)
			{
				Singleton<cEvent>.Instance.eventIndex = (Singleton<cEvent>.Instance.eventIndex + 1) % count;
				ShowCurrentEventIcon();
			}
		}
	}

	private mEvent CurrentEvent()
	{
		cEvent events = Singleton<cEvent>.Instance;
		if (events.eventsDataLst == null || events.eventIndex < 0 || events.eventIndex >= events.eventsDataLst.Count)
		{
			return null;
		}
		return events.GetCurrentEvent();
	}

	#endregion

	#region Gem sale and item pack

	public void UpdateSalesTimer()
	{
		if (Singleton<cData>.Instance.GameData.SalesItem == null)
		{
			return;
		}
		Singleton<cHUD>.Instance.hudRefs.salesTimerLabel.text = GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.SalesItem.RemainingTime);
	}

	public void UpdateItemPackTimer()
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		if (itemPack == null)
		{
			return;
		}
		Singleton<cHUD>.Instance.hudRefs.itemPackTimerLabel.text = GenericHelper.getTimerStringValue(itemPack.RemainingTime);
	}

	/// <summary>
	/// The second argument also records (or clears) the gem sale as the HUD's special icon.
	/// </summary>
	public void ShowSalesIcon(bool show, bool updateSpecialIconType)
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.salesIcon, show);
		if (show)
		{
			UpdateSalesTimer();
		}
		if (updateSpecialIconType)
		{
			Singleton<cHUD>.Instance.UpdateSpecialIconType(show ? cHUD.SpecialIconType.GemSale : cHUD.SpecialIconType.None);
		}
	}

	public void ShowItemPackIcon(bool show, bool updateSpecialIconType)
	{
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.itemPackIcon, show);
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		if (show && itemPack != null)
		{
			hudRefs.itemPackImage.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(itemPack.HudIconImage);
			UpdateItemPackTimer();
		}
		if (updateSpecialIconType)
		{
			Singleton<cHUD>.Instance.UpdateSpecialIconType(show ? cHUD.SpecialIconType.ItemPack : cHUD.SpecialIconType.None);
		}
	}

	public void ShowSalesBanner(bool show)
	{
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.salesBanner.gameObject, show);
		NGUITools.SetActive(hudRefs.salesMarketIcon.gameObject, show);
	}

	public void ShowItemPackBanner(bool show)
	{
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.itemPackBannerLabel.gameObject, show);
	}

	/// <summary>
	/// The item pack's time is up: it leaves the special slot and the market banner.
	/// </summary>
	public void ItemPackExpired()
	{
		RemoveItemPack();
	}

	/// <summary>
	/// After a level up, a level-segmented item pack that no longer fits the player's level is
	/// taken off the HUD.
	/// </summary>
	public void CheckItemPackValidity()
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		if (itemPack == null || itemPack.ItemPackType != kServer.TYPE_ITEM_PACK_SEGMENTED)
		{
			return;
		}
		int level = Singleton<cData>.Instance.PlayerData.Level;
		if (level < itemPack.MinLevel || level > itemPack.MaxLevel)
		{
			RemoveItemPack();
		}
	}

	private void RemoveItemPack()
	{
		Singleton<cHUD>.Instance.ReplacePriorityItems(kHud.ICON_TYPE_ITEM_PACK);
		ShowItemPackIcon(false, false);
		ShowItemPackBanner(false);
		Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack = null;
	}

	#endregion
}
