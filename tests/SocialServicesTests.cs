/*
 * Plays the game end to end through GameTest's launch helpers and tap commands to check the social
 * features: gift and supply packages and who they are sent to, the sent and supply counters, the
 * chat's alliance overlay, the tournament result after a poll, analytics and Adjust events, the
 * notifications scheduled on quitting, the summon timer and the Chinese HUD labels. Each test
 * changes its start or poll answer with DataWith or Change before launching, then reads labels and
 * singleton state. The gift helpers share one order: wait for the gift icon, open the shop, open a
 * card, close both dialogs, then read the inventory.
 */
using System.Linq;
using System.Text.Json.Nodes;
using com.adjust.sdk;
using GameAnalyticsSDK;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Gifts and supplies, chat, the tournament result after a poll, analytics, the crop and
/// summon notifications, the summon icon and the HUD's language.
/// </summary>
public class SocialServicesTests : GameTest
{
	/// <summary>
	/// Waits up to 10 seconds of game time for the hovering gift icon and fails the test if it
	/// never appears. It then taps the icon and gives the shop half a second to open.
	/// </summary>
	static void OpenGiftShop ()
	{
		Assert.True (Engine.RunUntil (() => Find ("HoveringIconGift") != null, 10f), "no gift icon");
		Do ("tap HoveringIconGift");
		Host.Run (0.5f);
	}

	/// <summary>
	/// Reads every inventory cell under the grid and joins its name and count labels with a space.
	/// A Chain Mail cell whose count reads x1 yields "Chain Mail x1", the form the tests look for.
	/// </summary>
	static string[] InventoryNames ()
	{
		return Find ("Inventory(Clone)/scroll/grid").GetComponentsInChildren<rInventoryItem> ().Select (i => i.nameLabel.text + " " + i.count.text).ToArray ();
	}

	/// <summary>Opens the gift package (one item), then the inventory; the inventory's names and counts.</summary>
	static string[] OpenTheGiftThenTheInventory ()
	{
		OpenGiftShop ();
		Do ("tap GiftCard_gift_1");
		Host.Run (1f);
		// The reward label must report the package's single item. Both the opened dialog and the
		// gift shop are then closed so that the more menu's inventory button can be reached.
		Assert.Contains ("+1 Items", Label ("GiftOpened(Clone)/rewardLbl"));
		Do ("tap GiftOpened(Clone)/closeBtn");
		Do ("tap Gifts(Clone)/closeBtn");
		Do ("tap moreBtn");
		Do ("tap inventoryBtn");
		return InventoryNames ();
	}

	[Fact]
	public void AnOpenedPackagesItemsReachTheInventory ()
	{
		Launch ();
		Assert.Contains ("Chain Mail x1", OpenTheGiftThenTheInventory ());
	}

	[Fact]
	public void AnOpenedPackagesItemAddsToTheHeldStack ()
	{
		// A held entry for item 7002 is added to the start answer, so the package's one item must
		// join that stack. That gives the x3 label and a counter of 3 rather than a new x1 row.
		Launch (DataWith ("gu/f", start => start ["i62"] ["w7002"] = new JsonObject { ["i57"] = 7002, ["i59"] = 1765599400, ["i67"] = 2 }));
		Assert.Contains ("Chain Mail x3", OpenTheGiftThenTheInventory ());
		Assert.Equal (3, Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (7002));
	}

	[Fact]
	public void TheSentGiftAndSupplyAnswersNameTheirReceiver ()
	{
		// The gift's receiver is the name set into the poll answer here, while the supply's
		// receiver comes from the alliance data. The two messages therefore check that each send
		// is addressed from its own answer.
		Launch (Change (ChatTests.DataWithAlliance (), "poll/f", poll => poll ["i3325"] ["gift_1"] ["i548"] = "JohnSnow"));
		OpenGiftShop ();
		Do ("tap GiftCard_supply_1");
		Host.Run (1f);
		Do ("tap GiftOpened(Clone)/thankYouBtn");
		Host.Run (1f);
		Assert.Equal ("Your supplies have been sent to Chachu.", Label ("CommonDialog/messageLabel"));
		Do ("tap CommonDialog/okButton");
		Do ("tap GiftCard_gift_1");
		Host.Run (1f);
		Do ("tap GiftOpened(Clone)/thankYouBtn");
		Host.Run (1f);
		Assert.Equal ("Your gift has been sent to JohnSnow.", Label ("CommonDialog/messageLabel"));
	}

	[Fact]
	public void TheSentFiguresFollowASend ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenGiftShop ();
		Do ("tap GiftCard_gift_1");
		Host.Run (1f);
		Do ("tap GiftOpened(Clone)/thankYouBtn");
		Host.Run (1f);
		// The gift counter is read while the confirmation dialog is still open. Afterwards the
		// alliance's supply limit must go from 0 to 1 once a member's supply button is tapped.
		Assert.StartsWith ("Gifts sent: 1/", Label ("Gifts(Clone)/giftsSentLbl"));
		Do ("tap CommonDialog/okButton");
		Do ("tap Gifts(Clone)/closeBtn");

		Do ("tap allianceBtn");
		Host.Run (1f);
		Assert.StartsWith ("0/", Label ("supplyLimitCountLbl"));
		Do ("tap MyAllianceMemberCell_Rowan/supplyBtnGo");
		Host.Run (1f);
		Assert.StartsWith ("1/", Label ("supplyLimitCountLbl"));
	}

	[Fact]
	public void TheNoAllianceOverlayLeavesWithTheAllianceTab ()
	{
		Launch ();
		Do ("tap sliderButton");
		Do ("tap allianceTab");
		Assert.NotNull (Find ("allianceNotJoined"));
		// Switching back to the global tab must remove the overlay from the scene, not just leave
		// it under the tab.
		Do ("tap globalTab");
		Assert.Null (Find ("allianceNotJoined"));
	}

	[Fact]
	public void APollShowsTheLastTournamentsResultOnce ()
	{
		// With these three fields changed in the start answer, a poll is expected to bring up the
		// result panel. The panel must show the Silver league and set the shown flag in player
		// prefs.
		Launch (DataWith ("gu/f", start => {
			start ["i3469"] ["i3473"] = 7200;
			start ["i4"] ["i3462"] = "1";
			start ["i4"] ["i3463"] = "g7";
		}));
		Assert.True (Until (() => Find ("ChampionshipWinnersPanel") != null), "no result shown");
		Assert.Equal ("Silver", Label ("ChampionshipWinnersPanel/leagueTypeLabel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_TOURNAMENT_RESULT_SHOWN"));
		Do ("tap ChampionshipRewardPanel/closeButton");
		Do ("tap ChampionshipWinnersPanel/closeButton");
		// The poll count is taken before pausing so that a fresh poll can be awaited. With the
		// flag set, that poll must not reopen the panel, and the leaderboard must have been
		// requested only once.
		int polls = server.To ("/poll/f").Count;
		Do ("pause");
		Do ("resume");
		Assert.True (Until (() => server.To ("/poll/f").Count > polls));
		Host.Run (1f);
		Assert.Null (Find ("ChampionshipWinnersPanel"));
		Assert.Single (server.To ("/lb/f"));
	}

	[Fact]
	public void DominionAndTheGemMarketLogTheirEvents ()
	{
		LaunchTown ();
		GameAnalytics.Events.Clear ();
		Adjust.TrackedEvents.Clear ();
		Do ("tap moreBtn");
		Do ("tap dominionBtn");
		Do ("tap DominionDialog(Clone)/cancelButton");
		Do ("tap diamondsBtn");
		Do ("tap item0");
		// Events containing a colon are filtered out, so only the three design events remain, in
		// the order dominion, gem market open, gem purchase attempt. The Adjust tokens must follow
		// the same order.
		Assert.Equal (new[] { "design dominionLoad", "design gemMarketOpen", "design gemPurchaseAttempt" }, GameAnalytics.Events.Where (e => !e.Contains (":")));
		Assert.Equal (new[] { "ADJUST_EVENT_TOKEN_DOMINION_LOAD", "ADJUST_EVENT_TOKEN_GEM_MARKET_OPEN", "ADJUST_EVENT_TOKEN_GEM_PURCHASE_ATTEMPT" }, Adjust.TrackedEvents.Select (e => e.eventToken));
	}

	[Fact]
	public void QuittingSchedulesTheCropAndDailySummonNotifications ()
	{
		LaunchTown (DataWith ("gu/f", start => {
			start ["i62"] ["town1012"] ["i667"] = 1765599900;
			start ["i3438"] ["i3440"] = 3600;
		}));
		Do ("tap moreBtn");
		Do ("tap settingBtn");
		Do ("tap tabList1");
		// The settings change is made before the notification list is cleared, so only what the
		// quit itself schedules is counted.
		Do ("tap donotDisturbToggleButton");
		Do ("tap closeButton");
		EtceteraAndroid.ScheduledNotifications.Clear ();
		Do ("key escape");
		Do ("tap YesNoDialog/yesButton");

		// Wheat grows in 300 seconds from its planting, 100 seconds before the game's clock.
		long crops = EtceteraAndroid.ScheduledNotifications.Values.Single (n => n.tickerText == "Your crops are ready to harvest!").secondsFromNow;
		long summon = EtceteraAndroid.ScheduledNotifications.Values.Single (n => n.tickerText == "Your free summon is ready. Summon a new hero!").secondsFromNow;
		// The ranges leave room for the game time spent between launch and quit. The summon
		// notification may fall up to 50 seconds short of the 3600 set for it.
		Assert.InRange (crops, 150, 200);
		Assert.InRange (summon, 3550, 3600);
	}

	[Fact]
	public void ASummonTierOpenedDuringPlayGetsItsHudIcon ()
	{
		// After summoning through freeSummon and the chest and closing both views, the tier label
		// must read either a full hour or a time between 59:50 and 59:59.
		Launch (DataWith ("gu/f", start => start ["i3438"] ["i3442"] = 0));
		Do ("tap freeSummon");
		Host.Run (1f);
		Do ("tap animatedChest");
		Host.Run (3f);
		Do ("tap HeroDetailViewPanel(Clone)/closeButton");
		Do ("tap AltarMainPanel(Clone)/headerContainer/closeButton");
		Host.Run (2f);
		Assert.Matches ("^(1:00:00|59:5.)$", Label ("summonTier/summonChestLbl"));
	}

	[Fact]
	public void SwitchingLanguageRelabelsTheHud ()
	{
		LaunchTown ();
		Do ("tap moreBtn");
		Do ("tap settingBtn");
		Do ("tap tabList2");
		// The labels are read right after the settings close, so the HUD must be relabelled in
		// place without a relaunch.
		Do ("tap chineseButton");
		Do ("tap Settings(Clone)/closeButton");
		Assert.Equal ("商店", Label ("menuBtnLabel"));
		Assert.Equal ("战斗", Label ("attackBtnLbl"));
		Assert.Equal ("无联盟", Label ("allianceNameLbl"));
		Assert.Equal ("限时", Label ("itemPackBannerLabel"));
	}
}
