/*
 * Builds and refreshes the live event panel from two singletons: cEvent supplies the event list,
 * the current index and the current event, and cEventLeaderboard supplies the qualified events,
 * the ranked players and the player's own entry and position. Open builds the prefab once, hides
 * both content panels and every prize slot and grid, then draws the tabs and the event details.
 * LoadEventPrizes and PopulateScrollView each show one of the two panels and hide the other.
 * SetUserQualifiedTag refreshes the badges afterwards. eventLeaderboardRef is the shared state: it
 * is set in Open and cleared in Close.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The live event panel: one tab per event, the current event's title, description and countdown,
/// and either its prizes (announced) or its ranks (started or ended) with the player's own row.
/// </summary>
public class cEventLeaderboardView : Singleton<cEventLeaderboardView>
{
	/// <summary>
	/// Null while the panel is closed, and SetEventTime checks it for that reason; every other
	/// method here dereferences it without a check.
	/// </summary>
	public rEventLeaderboard eventLeaderboardRef;
	/// <summary>
	/// The instantiated panel. Null means it is not built, so Open instantiates and pushes it only
	/// once between two calls to Close.
	/// </summary>
	private GameObject eventLeaderboard;
	/// <summary>
	/// The cell prefab, loaded lazily by CachedLeaderboardCellObject. Close does not clear it, so
	/// the load runs once for the life of this singleton.
	/// </summary>
	private Object leaderboardCellObject;

	protected cEventLeaderboardView()
	{
	}

	/// <summary>
	/// Opens before the server's answer: the lists stay hidden until LoadEvent fills one of them.
	/// </summary>
	public void Open()
	{
		// A second Open while the panel exists skips building and pushing, and only resets and
		// redraws its contents.
		if (eventLeaderboard == null)
		{
			eventLeaderboard = Instantiate(Resources.Load(kLiveOps.EVENT_LEADERBOARD_VIEW)) as GameObject;
			eventLeaderboard.name = kLiveOps.EVENT_LEADERBOARD_VIEW;
			// The view stack gets cEventLeaderboard's Close as its close callback, not this
			// class's Close.
			Singleton<cViewStack>.Instance.PushView(eventLeaderboard, Singleton<cEventLeaderboard>.Instance.Close, ViewScreen.FullScreenBlurr);
			// Setting transform.parent keeps the world position, so the local position and scale
			// are reset next to sit the panel at the camera's origin at unit scale.
			eventLeaderboard.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			eventLeaderboard.transform.localPosition = Vector3.zero;
			eventLeaderboard.transform.localScale = Vector3.one;
			eventLeaderboardRef = eventLeaderboard.GetComponent<rEventLeaderboard>();
		}
		Singleton<cHUD>.Instance.DisableHud();
		LocalizeLabels();
		NGUITools.SetActive(eventLeaderboardRef.eventLeaderboaedPanel, false);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizePanel, false);
		NGUITools.SetActive(eventLeaderboardRef.eventQualifiedTag, false);
		NGUITools.SetActive(eventLeaderboardRef.eventLeaderboardPlayerCell.gameObject, false);
		// Each slot is hidden widget by widget, because ShowPrize toggles the attack, defence and
		// count labels separately.
		for (int i = 0; i < eventLeaderboardRef.eventPrize.Length; i++)
		{
			ShowPrizeSlot(i, false);
		}
		// -1 matches no index, so every scroll view and grid is hidden.
		ShowGrid(-1);
		// Passing true also sets tab visibility and tab images. The qualified tag is left hidden
		// here, since it is only shown on a refresh.
		SetEventLst(true);
		LoadEventDetail();
	}

	private void LocalizeLabels()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_RANK", eventLeaderboardRef.rankLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_PLAYER_ALLIANCE", eventLeaderboardRef.playernAllianceLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REWARDS", eventLeaderboardRef.rewardsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", eventLeaderboardRef.levelLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_POINTS", eventLeaderboardRef.pointsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVENT_PRIZES", eventLeaderboardRef.eventPrizesLbl);
	}

	/// <summary>
	/// One tab per event (the rest hidden), each with its title image and, for events the player
	/// qualified in, the badge; the current event's tab stands out.
	/// </summary>
	public void SetEventLst(bool isOpening)
	{
		List<mEvent> events = Singleton<cEvent>.Instance.eventsDataLst;
		Dictionary<string, object> qualifiedDict = Singleton<cEventLeaderboard>.Instance.userQualifiedEventDict;
		for (int i = 0; i < eventLeaderboardRef.eventLst.Length; i++)
		{
			// Tabs past the event count are hidden: with four tab slots and two events, tabs 2 and
			// 3 hide. Events beyond the tab count get no tab.
			bool hasEvent = i < events.Count;
			if (isOpening)
			{
				NGUITools.SetActive(eventLeaderboardRef.eventLst[i], hasEvent);
				// The image array may be shorter than the tab array, so it is bounds-checked on
				// its own.
				if (hasEvent && i < eventLeaderboardRef.eventLstImages.Length)
				{
					eventLeaderboardRef.eventLstImages[i].mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(events[i].TitleImage);
				}
			}
			if (i < eventLeaderboardRef.eventQualifiedImages.Length)
			{
				// hasEvent is tested first, so events[i] is never read past the end of the list.
				NGUITools.SetActive(eventLeaderboardRef.eventQualifiedImages[i], hasEvent && qualifiedDict != null && qualifiedDict.ContainsKey(events[i].EventId));
			}
			// Every tab gets a scale, so a tab highlighted earlier returns to 1 when the current
			// index moves.
			float scale = (i == Singleton<cEvent>.Instance.eventIndex) ? 1.1f : 1f;
			eventLeaderboardRef.eventLst[i].transform.localScale = new Vector3(scale, scale, 1f);
		}
		// Only a refresh shows the tag. On opening it stays hidden as Open left it.
		if (!isOpening)
		{
			ShowQualifiedTag();
		}
	}

	/// <summary>
	/// The current event's title, description, images and countdown.
	/// </summary>
	public void LoadEventDetail()
	{
		mEvent eventData = Singleton<cEvent>.Instance.GetCurrentEvent();
		string title = GenericHelper.GetString(Singleton<cLocale>.Instance.userLanguage, eventData.Title);
		eventLeaderboardRef.titleLbl.text = title;
		// The same localized title fills both the header label and the event label.
		eventLeaderboardRef.eventLbl.text = title;
		eventLeaderboardRef.DescriptionLbl.text = GenericHelper.GetString(Singleton<cLocale>.Instance.userLanguage, eventData.Description);
		eventLeaderboardRef.eventTitleImage.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(eventData.TitleImage);
		eventLeaderboardRef.eventBanner.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(eventData.EventBannerImage);
		// One heading texture is shared by the left and right ornaments.
		Texture headingTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(eventData.HeadingStyleImage);
		eventLeaderboardRef.headingDesignLeftTexture.mainTexture = headingTexture;
		eventLeaderboardRef.headingDesignRightTexture.mainTexture = headingTexture;
		// The countdown label is not written here; it is left to the HUD's timer update.
		Singleton<cLiveOpsHUD>.Instance.UpdateEventTimer();
	}

	/// <summary>
	/// The countdown text comes from the HUD's timer; the words before it follow the event's state.
	/// </summary>
	public void SetEventTime(string formattedTime)
	{
		// The timer can tick while the panel is closed, and nothing is drawn then.
		if (eventLeaderboardRef == null)
		{
			return;
		}
		kLiveOps.EventState state = Singleton<cEvent>.Instance.GetCurrentEvent().EventState;
		eventLeaderboardRef.timerLbl.text = formattedTime;
		// An ended event hides the words before the timer, and no key is set for it. timerLbl
		// still receives formattedTime in every state.
		NGUITools.SetActive(eventLeaderboardRef.timeDesLbl.gameObject, state != kLiveOps.EventState.Ended);
		if (state == kLiveOps.EventState.Announced)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_EVENT_STARTS_IN", eventLeaderboardRef.timeDesLbl);
		}
		else if (state == kLiveOps.EventState.Started)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_EVENT_ENDS_IN", eventLeaderboardRef.timeDesLbl);
		}
	}

	/// <summary>
	/// The tabs' badges and the tag follow the server's answer.
	/// </summary>
	public void SetUserQualifiedTag()
	{
		SetEventLst(false);
	}

	/// <summary>
	/// The tag shows when the player has qualified in the current event, with their rank.
	/// </summary>
	private void ShowQualifiedTag()
	{
		Dictionary<string, object> qualifiedDict = Singleton<cEventLeaderboard>.Instance.userQualifiedEventDict;
		string eventId = Singleton<cEvent>.Instance.GetCurrentEvent().EventId;
		bool isQualified = qualifiedDict != null && qualifiedDict.ContainsKey(eventId);
		NGUITools.SetActive(eventLeaderboardRef.eventQualifiedTag, isQualified);
		if (isQualified)
		{
			Dictionary<string, string> formatDict = new Dictionary<string, string>();
			// The current event's entry in the qualified dictionary is itself a dictionary. The
			// integer under "i3376" in it fills FMT_RANK.
			formatDict.Add("FMT_RANK", GenericHelper.GetInt("i3376", GenericHelper.GetDictionary(eventId, qualifiedDict)).ToString());
			eventLeaderboardRef.qualifiedLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_EVENT_QUALIFIED", formatDict);
		}
	}

	/// <summary>
	/// The top prizes of an announced event (or of one without ranks yet).
	/// </summary>
	public void LoadEventPrizes()
	{
		NGUITools.SetActive(eventLeaderboardRef.eventLeaderboaedPanel, false);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizePanel, true);
		// The player's row belongs to the ranks view, so it is hidden while prizes show.
		NGUITools.SetActive(eventLeaderboardRef.eventLeaderboardPlayerCell.gameObject, false);
		ShowGrid(-1);
		List<mEventPrize> prizes = Singleton<cEvent>.Instance.GetCurrentEvent().EventTopPrizesList;
		for (int i = 0; i < eventLeaderboardRef.eventPrize.Length; i++)
		{
			// A null prize list counts as empty. With three slots and two prizes, slot 2 is
			// hidden.
			bool hasPrize = prizes != null && i < prizes.Count;
			ShowPrizeSlot(i, hasPrize);
			if (hasPrize)
			{
				ShowPrize(i, prizes[i]);
			}
		}
	}

	/// <summary>
	/// Toggles all eight widgets of one slot. index must be valid for every one of the eight
	/// arrays.
	/// </summary>
	private void ShowPrizeSlot(int index, bool show)
	{
		NGUITools.SetActive(eventLeaderboardRef.eventPrize[index], show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeCardBg[index].gameObject, show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizesImage[index].gameObject, show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeName[index].gameObject, show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeButton[index].gameObject, show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeAttack[index].gameObject, show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeDefence[index].gameObject, show);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeCount[index].gameObject, show);
	}

	private void ShowPrize(int index, mEventPrize prize)
	{
		// A hero-type prize with a null PrizeHero is not shown as a hero. It also fails the item
		// test and lands in the last branch, labelled gold with its Count.
		bool isHero = prize.PrizeType == kLiveOps.PRIZE_TYPE_HERO && prize.PrizeHero != null;
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeAttack[index].gameObject, isHero);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeDefence[index].gameObject, isHero);
		NGUITools.SetActive(eventLeaderboardRef.eventPrizeCount[index].gameObject, !isHero);
		// Only hero prizes get a clickable button.
		eventLeaderboardRef.eventPrizeButton[index].isEnabled = isHero;
		if (isHero)
		{
			mHero hero = new mHero(null, prize.PrizeHero, null);
			eventLeaderboardRef.eventPrizeName[index].text = hero.GetModifiedHeroName();
			eventLeaderboardRef.eventPrizeAttack[index].text = hero.Attack.ToString();
			eventLeaderboardRef.eventPrizeDefence[index].text = hero.Defense.ToString();
			eventLeaderboardRef.eventPrizesImage[index].mainTexture = hero.GetImageNameAccToEvolution();
		}
		else if (prize.PrizeType == kLiveOps.PRIZE_TYPE_ITEM && prize.PrizeItem != null)
		{
			eventLeaderboardRef.eventPrizeName[index].text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(prize.PrizeItem.MultiLingualItemName, prize.PrizeItem.ItemName);
			// Item prizes always show a count of one, whatever their Count.
			eventLeaderboardRef.eventPrizeCount[index].text = "x 1";
			eventLeaderboardRef.eventPrizesImage[index].mainTexture = Singleton<cCatalog>.Instance.GetImage(prize.PrizeItem.DisplayImage);
		}
		else
		{
			// Any type other than gems is labelled gold.
			string key = (prize.PrizeType == kLiveOps.PRIZE_TYPE_GEMS) ? "KEY_GEMS" : "KEY_GOLD";
			eventLeaderboardRef.eventPrizeName[index].text = Singleton<cLocale>.Instance.GetString(key);
			eventLeaderboardRef.eventPrizeCount[index].text = "x " + prize.Count;
		}
	}

	/// <summary>
	/// The current event's ranks in its own grid (the other events' grids hidden), and the player's
	/// row pinned below when the player is ranked.
	/// </summary>
	public void PopulateScrollView()
	{
		NGUITools.SetActive(eventLeaderboardRef.eventPrizePanel, false);
		NGUITools.SetActive(eventLeaderboardRef.eventLeaderboaedPanel, true);
		for (int i = 0; i < eventLeaderboardRef.eventPrize.Length; i++)
		{
			ShowPrizeSlot(i, false);
		}
		// The current event index selects the grid, so it must be within both the grid and scroll
		// view arrays.
		int eventIndex = Singleton<cEvent>.Instance.eventIndex;
		ShowGrid(eventIndex);
		mEvent eventData = Singleton<cEvent>.Instance.GetCurrentEvent();
		List<mEventLeaderboard> playerList = Singleton<cEventLeaderboard>.Instance.playerList;
		UIGrid grid = eventLeaderboardRef.eventLeaderboardGridView[eventIndex];
		// Existing grid children are reused and new cells are made only past them. With 10 cells
		// and 12 players, two are created; with 8 players, cells 8 and 9 are hidden below.
		List<Transform> cells = grid.GetChildList();
		for (int i = 0; i < playerList.Count; i++)
		{
			rEventLeaderboardCell cellRef;
			if (i < cells.Count)
			{
				cellRef = cells[i].GetComponent<rEventLeaderboardCell>();
			}
			else
			{
				GameObject cell = Instantiate(CachedLeaderboardCellObject()) as GameObject;
				cell.transform.parent = grid.transform;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
				cellRef = cell.GetComponent<rEventLeaderboardCell>();
			}
			NGUITools.SetActive(cellRef.gameObject, true);
			// Ranks come from list order (index 0 is rank 1), not from any field of the entry.
			FillCell(cellRef, playerList[i], i + 1, eventData);
			// Odd indexes get the overlay, shading ranks 2, 4, 6 and so on.
			NGUITools.SetActive(cellRef.darkOverlay.gameObject, i % 2 != 0);
		}
		for (int i = playerList.Count; i < cells.Count; i++)
		{
			NGUITools.SetActive(cells[i].gameObject, false);
		}
		// Asks UIGrid to lay out again after cells were added or hidden.
		grid.repositionNow = true;

		mEventLeaderboard userData = Singleton<cEventLeaderboard>.Instance.userEventData;
		NGUITools.SetActive(eventLeaderboardRef.eventLeaderboardPlayerCell.gameObject, userData != null);
		if (userData != null)
		{
			// The player's own rank is the server's playerPosition, not an index into playerList.
			FillCell(eventLeaderboardRef.eventLeaderboardPlayerCell, userData, Singleton<cEventLeaderboard>.Instance.playerPosition, eventData);
		}
	}

	/// <summary>
	/// Only the grid (and scroll view) of the given event shows; -1 hides them all.
	/// </summary>
	private void ShowGrid(int eventIndex)
	{
		// The grid array is indexed with the scroll view count, so the two arrays are used as
		// parallel.
		for (int i = 0; i < eventLeaderboardRef.scrollViewList.Length; i++)
		{
			NGUITools.SetActive(eventLeaderboardRef.scrollViewList[i], i == eventIndex);
			NGUITools.SetActive(eventLeaderboardRef.eventLeaderboardGridView[i].gameObject, i == eventIndex);
		}
	}

	private void FillCell(rEventLeaderboardCell cellRef, mEventLeaderboard player, int rank, mEvent eventData)
	{
		// Rank 3 shows as "3.".
		cellRef.serialNumberLabel.text = rank + ".";
		cellRef.playerNameLabel.text = player.PlayerName;
		cellRef.userlevel.text = player.Level.ToString();
		cellRef.scoreLbl.text = player.Score.ToString();
		cellRef.scoreImage.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(eventData.ScoreImage);
		// An alliance name equal to the localized no-alliance text counts as no alliance, and both
		// the sigil and the alliance name are hidden.
		bool hasAlliance = player.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE");
		NGUITools.SetActive(cellRef.sigilIconHolder.gameObject, hasAlliance);
		NGUITools.SetActive(cellRef.allianceNameLabel.gameObject, hasAlliance);
		if (hasAlliance)
		{
			cellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(player.SigilID);
			cellRef.allianceNameLabel.text = player.AllianceName;
		}
		mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, player.CurrentLeague);
		NGUITools.SetActive(cellRef.leagueBadge.gameObject, league != null);
		if (league != null)
		{
			// Category 1 maps to LEAGUE_BADGES[0]. An unknown league id hides the badge instead.
			cellRef.leagueBadge.spriteName = kLeaderboard.LEAGUE_BADGES[league.Category - 1];
		}
		// The player's own row is recognised by name equality, in the list as well as the pinned
		// row.
		bool isPlayer = player.PlayerName == Singleton<cData>.Instance.PlayerData.PlayerName;
		NGUITools.SetActive(cellRef.playerRowBackground.gameObject, isPlayer);
		ShowRankRewards(cellRef, rank, eventData);
	}

	/// <summary>
	/// The prizes of the reward tier the rank falls in; none outside every tier.
	/// </summary>
	private void ShowRankRewards(rEventLeaderboardCell cellRef, int rank, mEvent eventData)
	{
		mUserRewardInfo tier = null;
		// The first tier whose inclusive range holds the rank wins. With tiers 1–1 and 2–10, rank
		// 5 takes the second tier and rank 11 takes none.
		foreach (mUserRewardInfo rewardInfo in eventData.UserRewardList)
		{
			if (rank >= rewardInfo.MinRank && rank <= rewardInfo.MaxRank)
			{
				tier = rewardInfo;
				break;
			}
		}
		NGUITools.SetActive(cellRef.userRewards, tier != null);
		if (tier == null)
		{
			return;
		}
		for (int i = 0; i < cellRef.userRewardTexture.Length; i++)
		{
			// A slot with no prize at that position, or with PrizeType 0, is hidden.
			mEventPrize prize = i < tier.UserPrizeList.Count ? tier.UserPrizeList[i] : null;
			bool hasPrize = prize != null && prize.PrizeType != 0;
			NGUITools.SetActive(cellRef.userRewardTexture[i].gameObject, hasPrize);
			if (hasPrize && prize.PrizeType == kLiveOps.PRIZE_TYPE_HERO && prize.PrizeHero != null)
			{
				cellRef.userRewardTexture[i].mainTexture = new mHero(null, prize.PrizeHero, null).GetImageNameAccToEvolution();
			}
			else if (hasPrize && prize.PrizeType == kLiveOps.PRIZE_TYPE_ITEM && prize.PrizeItem != null)
			{
				cellRef.userRewardTexture[i].mainTexture = Singleton<cCatalog>.Instance.GetImage(prize.PrizeItem.DisplayImage);
			}
		}
	}

	private Object CachedLeaderboardCellObject()
	{
		if (leaderboardCellObject == null)
		{
			leaderboardCellObject = Resources.Load(kLiveOps.EVENT_LEADERBOARD_CELL);
		}
		return leaderboardCellObject;
	}

	public void Close()
	{
		// The view is popped before it is destroyed. Clearing both fields makes SetEventTime
		// return early, and the next Open rebuild the panel.
		Singleton<cViewStack>.Instance.PopView(eventLeaderboard);
		Destroy(eventLeaderboard);
		eventLeaderboard = null;
		eventLeaderboardRef = null;
		// Restores the HUD that Open disabled.
		Singleton<cHUD>.Instance.EnableHud();
	}
}
