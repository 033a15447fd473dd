/*
 * Walks the quest map from the town's Jobs button down to a single quest. It covers the continent
 * view and its arrows, zone locks and hub progress, back and close at each level, a quest
 * attempt's cost and reward, the locked quest strip, a quest that completes its hub, too little
 * energy, and a failed answer. Tests change a copy of the data folder with Change, Answer or
 * SetPlayer before launching. They then assert labels and singleton state, waiting a few game
 * seconds after each view opens.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The quest map: Jobs opens the continent, a zone shows its hubs, a hub its quests; quest
/// attempts, a mastered quest that completes the hub, and the rules they rest on.
/// </summary>
public class WorldTests : GameTest
{
	/// <summary>
	/// True while the town HUD's container is active. The tests expect the map views to turn it off
	/// while they are open and to turn it back on when they close.
	/// </summary>
	static bool HudShown {
		get { return Singleton<cHUD>.Instance.hudRefs.hudContainer.activeSelf; }
	}

	void OpenBorderlands ()
	{
		Do ("tap questsBtn");
		Do ("tap zone1ButtonList0/Zone1Button");
		Host.Run (2f);
	}

	/// <summary>
	/// Builds on OpenBorderlands, so the zone view exists before the first hub is tapped and its
	/// quests are read.
	/// </summary>
	void OpenLonelyDesert ()
	{
		OpenBorderlands ();
		Do ("tap hubButtonList0/Button1");
		Host.Run (3f);
	}

	#region Continent
	[Fact]
	public void JobsOpensTheContinentWithItsZonesAndTheArrowsSwitchContinents ()
	{
		LaunchTown ();
		Do ("tap questsBtn");
		Assert.False (HudShown);
		Assert.Equal ("BORDERLANDS", Label ("zone1NameLabelList0"));
		Assert.Equal ("MINORCA", Label ("zone2NameLabelList0"));
		Assert.Equal ("RAVENWOOD", Label ("zone3NameLabelList0"));
		Assert.Equal ("NAGA SWAMP", Label ("zone4NameLabelList0"));
		// On the first continent there is no previous arrow.
		Assert.Null (Find ("previousButton"));

		// Next moves to continent 1: continents1 replaces continents0 and the previous arrow
		// appears. After one second the first map has faded to alpha 0 and the second to 1.
		Do ("tap nextButton");
		Assert.Equal (1, Singleton<cContinent>.Instance.ContinentIndex);
		Assert.Equal ("THE CLIMB", Label ("zone1NameLabelList1"));
		Assert.True (Find ("continents1") != null);
		Assert.Null (Find ("continents0"));
		Assert.NotNull (Find ("previousButton"));
		Host.Run (1f);
		Assert.Equal (0f, Find ("continentMaps0").GetComponent<UITexture> ().alpha);
		Assert.Equal (1f, Find ("continentMaps1").GetComponent<UITexture> ().alpha);

		Do ("tap previousButton");
		Assert.True (Find ("continents0") != null);
		Assert.Null (Find ("previousButton"));

		// Closing the continent view must remove it and show the town HUD again.
		Do ("tap Continents(Clone)/closeButton");
		Assert.Null (Find ("Continents(Clone)"));
		Assert.True (HudShown);
	}

	[Fact]
	public void AZoneAboveThePlayersLevelIsLockedAndCannotBeOpened ()
	{
		LaunchTown ();
		Do ("tap questsBtn");
		// The fourth zone unlocks at level 16. Tapping it must leave no current zone, open no zone
		// HUD and keep the continent view open.
		Assert.Equal ("16", Label ("zone4UnlockLevelValueLabelList0"));
		Do ("tap zone4ButtonList0/Zone4Button");
		Host.Run (2f);
		Assert.Null (Singleton<cZone>.Instance.CurrentZone);
		Assert.Null (Find ("ZoneHUD(Clone)"));
		Assert.True (Find ("Continents(Clone)") != null);
	}
	#endregion

	#region Zone
	[Fact]
	public void AZoneShowsItsHubsWithTheirQuestProgressAndLocksAChildHub ()
	{
		string data = CopyOfData ();
		// Progress entries for hubs 8002 and 8003 are added to the start answer. The Lonely Desert
		// must then read 20% and Bandit Wasteland 0%.
		Change (data, "gu/f", answer => answer ["i3386"] = JsonNode.Parse ("{\"i3152\": {\"8002\": {\"i3138\": 1}, \"8003\": {\"i3138\": 2}}}"));
		LaunchTown (data);
		OpenBorderlands ();
		Assert.Equal ("BORDERLANDS", Label ("ZoneHUD(Clone)/titleBackground/titleLabel"));
		Assert.Equal ("The Lonely Desert", Label ("hubNameLabel0"));
		Assert.Equal ("20%", Label ("hubProgressPercentageLabelList0"));
		Assert.Equal ("Bandit Wasteland", Label ("hubNameLabel1"));
		Assert.Equal ("0%", Label ("hubProgressPercentageLabelList1"));

		// Tapping the locked child hub must open no hub view and leave the zone in place.
		Do ("tap hubButtonList2/Button3");
		Host.Run (2f);
		Assert.Null (Find ("HubHUD(Clone)"));
		Assert.True (Find ("BorderlandsZone(Clone)") != null);
	}

	[Fact]
	public void ZoneBackReturnsToTheContinentAndCloseToTheTown ()
	{
		LaunchTown ();
		OpenBorderlands ();
		// Back steps up one level to the continent, while close from the zone goes straight to the
		// town.
		Do ("tap ZoneHUD(Clone)/directionalButtonsContainer/backButton");
		Host.Run (1f);
		Assert.Null (Find ("BorderlandsZone(Clone)"));
		Assert.Null (Find ("ZoneHUD(Clone)"));
		Assert.Equal ("BORDERLANDS", Label ("zone1NameLabelList0"));

		Do ("tap zone1ButtonList0/Zone1Button");
		Host.Run (2f);
		Do ("tap ZoneHUD(Clone)/directionalButtonsContainer/closeButton");
		Assert.Null (Find ("BorderlandsZone(Clone)"));
		Assert.Null (Find ("Continents(Clone)"));
		Assert.True (HudShown);
	}
	#endregion

	#region Hub
	[Fact]
	public void AHubOpensOnItsQuestsAndAQuestAttemptSpendsEnergyForGold ()
	{
		LaunchTown ();
		OpenLonelyDesert ();
		// The hub opens with its quests showing and the continent view gone.
		Assert.True (Singleton<cHubMapPanel>.Instance.IsQuestOpen);
		Assert.Null (Find ("Continents(Clone)"));
		Assert.Equal ("THE LONELY DESERT", Label ("HubHUD(Clone)/topHUD/hubName"));
		Assert.Equal ("Desert Bandits", Label ("questNameLabelList0"));
		Assert.Equal ("Sand Witch", Label ("questNameLabelList4"));

		Do ("tap questTileList0");
		Assert.Equal ("Desert Bandits", Label ("normalQuestStrip/questName"));
		// The first quest costs 2 energy. One attempt moves gold from 15400 to 15425, energy from
		// 38 to 36, and the quest's progress to 50%.
		Assert.Equal ("x 2", Label ("normalQuestStrip/requiredEnergyLabel"));

		Do ("tap questButton");
		Host.Run (3f);
		Assert.Equal ("15425", Label ("topHUD/playerGold"));
		Assert.Equal ("36/50", Label ("topHUD/playerEnergy"));
		Assert.Equal ("50%", Label ("normalQuestStrip/questProgressLabel"));
	}

	[Fact]
	public void HubBackReturnsToTheZoneAndCloseToTheTownThenJobsReopensTheHub ()
	{
		LaunchTown ();
		OpenLonelyDesert ();
		// Back returns to the zone and clears IsQuestOpen.
		Do ("tap HubHUD(Clone)/topHUD/backButton");
		Host.Run (2f);
		Assert.Null (Find ("HubHUD(Clone)"));
		Assert.False (Singleton<cHubMapPanel>.Instance.IsQuestOpen);
		Assert.Equal ("The Lonely Desert", Label ("hubNameLabel0"));

		Do ("tap hubButtonList0/Button1");
		Host.Run (3f);
		Do ("tap HubHUD(Clone)/topHUD/closeButton");
		Host.Run (1f);
		Assert.Null (Find ("HubHUD(Clone)"));
		Assert.Null (Find ("BorderlandsZone(Clone)"));
		Assert.True (HudShown);

		// After close, Jobs reopens the last hub directly instead of the continent view.
		Do ("tap questsBtn");
		Host.Run (3f);
		Assert.Equal ("THE LONELY DESERT", Label ("HubHUD(Clone)/topHUD/hubName"));
		Assert.Null (Find ("Continents(Clone)"));
	}

	[Fact]
	public void AQuestAboveThePlayersLevelShowsItsLevelAndTheStripSlidesBackDown ()
	{
		string data = CopyOfData ();
		// With 8005's unlock level set to 20, the Sand Witch tile must show the locked strip with
		// Level 20 in place of the normal strip.
		Change (data, "gu/f", answer => answer ["i767"] ["8005"] ["unlockLevel"] = 20);
		LaunchTown (data);
		OpenLonelyDesert ();
		Do ("tap questTileList4");
		Assert.Equal ("Sand Witch", Label ("lowerHUDLockedBackground/lockedStateQuestName"));
		Assert.Equal ("Level 20", Label ("lowerHUDLockedBackground/requiredLevelLabel"));
		Assert.Null (Find ("lowerHUDBackground/normalQuestStrip"));
		rHubHUD hud = Singleton<cHubHUDView>.Instance.hubHUDRef;
		// The locked strip's shown position is recorded. After 3 seconds it must have slid down by
		// its own height, compared to one decimal place.
		float shown = hud.lowerHUDLockedBackground.transform.localPosition.y;
		Host.Run (3f);
		Assert.Equal (shown - hud.lowerHUDLockedBackground.height, hud.lowerHUDLockedBackground.transform.localPosition.y, 1);
	}

	[Fact]
	public void AMasteredQuestThatCompletesTheHubShowsTheRewardsThenTheCompletionDialog ()
	{
		string data = CopyOfData ();
		// The perform_job answer is given two flags and a new hero h99. The attempt must then
		// complete the hub and add that hero to the player's heroes.
		Change (data, "job/perform_job", answer => {
			answer ["i212"] = 1;
			answer ["i3150"] = 1;
			answer ["i3160"] = JsonNode.Parse ("{\"h99\": {\"i57\": \"1001\", \"f131\": 1, \"f134\": 0, \"f135\": 1, \"f13\": 25, \"f12\": 18, \"f133\": 1, \"f132\": 1, \"f137\": \"2001\", \"f306\": 2}}");
		});
		LaunchTown (data);
		OpenLonelyDesert ();
		Do ("tap questTileList0");
		Do ("tap questButton");
		Host.Run (4f);
		Assert.Equal ("25 Gold", Label ("QuestRewardPanel(Clone)/awardedGoldContainer/rewardLabel"));
		Assert.True (Singleton<cHubMapPanel>.Instance.CurrentHub.IsCompleted);
		Assert.True (Singleton<cData>.Instance.PlayerData.HeroDictionary.ContainsKey ("h99"));

		Do ("tap QuestRewardPanel(Clone)/closeButton");
		Host.Run (2f);
		Assert.Null (Find ("QuestRewardPanel(Clone)"));
		// The completion dialog's chest first shows a reward of 10, then the Flame Knight card.
		// Closing the card must return to the hub view.
		Do ("tap HubCompletionView(Clone)/dialogContainer/chestButton");
		Host.Run (1f);
		Assert.Equal ("10", Label ("rewardItemContainer/amountPlaceholder/rewardItemAmountLabel"));
		Do ("tap rewardItemContainer/rewardGemCloseButton");
		Host.Run (1f);
		Assert.Equal ("Flame Knight", Label ("rewardHeroContainer/heroCardFrameContainer/heroNameLabel"));
		Do ("tap rewardHeroContainer/rewardHeroCloseButton");
		Host.Run (1f);
		Assert.Null (Find ("HubCompletionView(Clone)"));
		Assert.True (Find ("HubHUD(Clone)") != null);
	}

	[Fact]
	public void WithoutEnoughEnergyAQuestOffersPotionsAndTheMapWaitsForTheDialog ()
	{
		string data = CopyOfData ();
		// SetPlayer's i99 of 1 leaves energy at 1/50, too little for the Sand Witch quest. The
		// attempt therefore opens the boost dialog and leaves gold and energy unchanged.
		SetPlayer (data, ("i99", 1));
		LaunchTown (data);
		OpenLonelyDesert ();
		Do ("tap questTileList4");
		Do ("tap questButton");
		Host.Run (2f);
		Assert.True (Find ("BoostPurchaseDialog(Clone)") != null);
		Assert.Equal ("15400", Label ("topHUD/playerGold"));
		Assert.Equal ("1/50", Label ("topHUD/playerEnergy"));

		// While the boost dialog is open, tapping another tile must not change the strip. After
		// the dialog closes, the same tap selects Desert Bandits.
		Do ("tap questTileList0");
		Assert.Equal ("Sand Witch", Label ("normalQuestStrip/questName"));
		Do ("tap BoostPurchaseDialog(Clone)/closeButton");
		Do ("tap questTileList0");
		Assert.Equal ("Desert Bandits", Label ("normalQuestStrip/questName"));
	}

	[Fact]
	public void AFailedQuestAnswerShowsTheErrorAndChangesNothing ()
	{
		string data = CopyOfData ();
		// The perform_job answer is replaced by an error, so the attempt must open the error
		// dialog. Gold, energy, progress and the attempt animation must all stay as they were.
		Answer (data, "job/perform_job", "{\"i8\": \"5001\", \"s2\": \"E-1\"}");
		LaunchTown (data);
		OpenLonelyDesert ();
		Do ("tap questTileList0");
		string progress = Label ("normalQuestStrip/questProgressLabel");
		Do ("tap questButton");
		Host.Run (2f);
		Assert.NotNull (Find ("ErrorDialog/actionButton"));
		Assert.Equal ("15400", Label ("topHUD/playerGold"));
		Assert.Equal ("38/50", Label ("topHUD/playerEnergy"));
		Assert.Equal (progress, Label ("normalQuestStrip/questProgressLabel"));
		Assert.False (Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress);
	}
	#endregion
}
