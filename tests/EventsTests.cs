/*
 * Drives the live-event screens through the base class's launch, tap and lookup helpers. It checks
 * the event icon, leaderboard, prizes and reward claim against the answers in the server's data
 * folder. EventsTest adds a wall-clock Until that fails the test on timeout, and a Column helper
 * that reads one label from each leaderboard row. Tests that need other answers copy the default
 * data and edit one JSON answer before launch; one test edits a file again while the game runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// What the events tests share: frames run until a server answer has had its effect, and a
/// look at the lists.
/// </summary>
public abstract class EventsTest : GameTest
{
	/// <summary>Frames at the host's pace, for up to 15 seconds of the clock (the game's timers follow it).</summary>
	protected static void Until (Func<bool> done)
	{
		// The 15 s limit is real elapsed time, and each pass advances the host by 0.1 s. Calls in
		// derived classes pass only the predicate, so they bind to this method rather than the
		// base class's bool-returning Until, and a missed effect fails the test.
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew ();
		while (clock.Elapsed.TotalSeconds < 15 && !done ()) {
			Host.Run (0.1f);
		}
		// done is asked once more after the loop, so an effect that arrives in the last frame
		// still passes.
		Assert.True (done (), "the expected effect did not come");
	}

	protected static bool Shown (string path)
	{
		return Find (path) != null;
	}

	/// <summary>The texts of one label in each active row of a list, in order.</summary>
	protected static string[] Column (string list, string label)
	{
		// Matches objects by exact name at any depth under the list and keeps hierarchy order, so
		// the rows come out in the order the list lays out its children.
		return Find (list).GetComponentsInChildren<Transform> ()
			.Where (t => t.name == label && t.gameObject.activeInHierarchy)
			.Select (t => t.GetComponent<UILabel> ().text).ToArray ();
	}
}

public class EventsLiveEventTests : EventsTest
{
	[Fact]
	public void EventIconOpensTheEventWithItsLeaguesAndPrizes ()
	{
		LaunchTown ();
		Do ("tap eventIcon");
		// The grid fills only after the server's answer arrives, so the asserts below wait for it.
		Until (() => Shown ("eventLeaderboardGridView0"));
		Assert.Equal ("Dragon Hunt", Label ("EventLeaderboard/titleLbl"));
		Assert.Equal ("Ends in", Label ("EventLeaderboard/timeDesLbl"));
		Assert.True (Shown ("EventLeaderboard/eventLst1"));
		Assert.False (Shown ("EventLeaderboard/eventLst2"));

		// The second list entry is an event that has not started, so the header switches to
		// "Starts in" and no qualified tag shows.
		Do ("tap EventLeaderboard/eventLst1");
		Assert.Equal ("Frost Festival", Label ("EventLeaderboard/titleLbl"));
		Assert.Equal ("Starts in", Label ("EventLeaderboard/timeDesLbl"));
		Assert.False (Shown ("eventQualifiedTag"));
		Assert.Equal ("Frost Maiden", Label ("eventPrizeName0"));
		Assert.Equal ("Gems", Label ("eventPrizeName1"));
		Assert.Equal ("x 300", Label ("eventPrizeCount1"));

		// Prize 1 is gems, so tapping it opens no hero view; prize 0 is a hero and opens its
		// details.
		Do ("tap eventPrizeButton1");
		Assert.False (Shown ("HeroDetailViewPanel(Clone)"));
		Do ("tap eventPrizeButton0");
		Assert.Equal ("Frost Maiden", Label ("HeroDetailViewPanel(Clone)/heroNameLabel"));
		Assert.Equal ("30", Label ("HeroDetailViewPanel(Clone)/attackLabel"));
		Do ("tap HeroDetailViewPanel(Clone)/closeButton");

		Do ("tap EventLeaderboard/closeButton");
		Assert.False (Shown ("EventLeaderboard"));
		Assert.True (Shown ("eventIcon"));
	}

	[Fact]
	public void EventLeaderboardRanksThePlayersFromTheServer ()
	{
		LaunchTown ();
		Do ("tap eventIcon");
		Until (() => Shown ("eventLeaderboardGridView0"));
		// Rows come out ordered by score, highest first: 910, 640, 420, 300.
		Assert.Equal (new[] { "Dalia", "Brenna", "Aldric", "Corvin" }, Column ("eventLeaderboardGridView0", "playerNameLabel"));
		Assert.Equal (new[] { "910", "640", "420", "300" }, Column ("eventLeaderboardGridView0", "scoreLbl"));
		Assert.Equal ("3.", Label ("eventLeaderboardPlayerCell/serialNumberLabel"));
		Assert.Equal ("420", Label ("eventLeaderboardPlayerCell/scoreLbl"));
		Assert.Equal ("Qualified: rank 3", Label ("eventQualifiedTag/qualifiedLbl"));
	}

	[Fact]
	public void ClaimingAnEventRewardGrantsItFromTheServer ()
	{
		LaunchTown ();
		Do ("tap eventIcon");
		Until (() => Shown ("EventRewardDialog(Clone)/claimButton"));
		Assert.Equal ("Harvest Moon", Label ("EventRewardDialog(Clone)/eventNameLbl"));
		Assert.Equal ("You ranked 4", Label ("EventRewardDialog(Clone)/rankLbl"));

		Do ("tap EventRewardDialog(Clone)/claimButton");
		Until (() => Shown ("rewardGemCloseButton"));
		Assert.Equal ("100", Label ("rewardGemItemContainer/amountPlaceholder/amountLabel"));
		// The default start data gives 230 gems, as the refused-claim test shows, so the claimed
		// 100 brings the total to 330.
		Assert.Equal (330, Player.Gems);

		Do ("tap rewardGemCloseButton");
		Assert.False (Shown ("EventRewardDialog(Clone)"));
		Assert.False (Shown ("ItemPackBoughtPanel(Clone)"));
	}

	[Fact]
	public void AGemsOnlyClaimAfterAHeroClaimShowsNoHero ()
	{
		// Clones the r9001 entry as r9002, so the start data holds two rewards and the dialog
		// comes back after the first claim.
		string data = DataWith ("gu/f", start => start ["i3375"] ["r9002"] = start ["i3375"] ["r9001"].DeepClone ());
		// Adds an h90 entry under i3160 to the claim answer; the test expects this answer to show
		// a hero reward after the gems.
		Change (data, "claim_reward/f2", answer => answer ["i66"] ["i3160"] = JsonNode.Parse ("{\"h90\": {\"i57\": \"1003\"}}"));
		LaunchTown (data);
		Do ("tap eventIcon");
		Until (() => Shown ("EventRewardDialog(Clone)/claimButton"));
		Do ("tap EventRewardDialog(Clone)/claimButton");
		Until (() => Shown ("rewardGemCloseButton"));
		Do ("tap rewardGemCloseButton");
		Assert.True (Shown ("rewardHeroItemContainer"));
		Do ("tap rewardHeroCloseButton");

		// Rewrites the same answer file while the game runs; the final asserts expect the second
		// claim to show no hero container.
		Change (data, "claim_reward/f2", answer => answer ["i66"].AsObject ().Remove ("i3160"));
		Until (() => Shown ("EventRewardDialog(Clone)/claimButton"));
		Do ("tap EventRewardDialog(Clone)/claimButton");
		Until (() => Shown ("rewardGemCloseButton"));
		Do ("tap rewardGemCloseButton");
		Assert.False (Shown ("rewardHeroItemContainer"));
		Assert.False (Shown ("ItemPackBoughtPanel(Clone)"));
	}

	[Fact]
	public void TheHudCountsTheEventDownAndShowsWhenItHasEnded ()
	{
		// Only event 7001 stays, with i5012 changed; its ended label must then appear within
		// Until's 15 seconds.
		LaunchTown (DataWith ("gu/f", start => {
			start ["i3355"].AsObject ().Remove ("7002");
			start ["i3355"] ["7001"] ["i5012"] = 4;
		}));
		Assert.True (Shown ("eventIcon/eventTimer"));
		Until (() => Shown ("eventIcon/eventIconCompleteLbl"));
		Assert.Equal ("Event Ended", Label ("eventIcon/eventIconCompleteLbl"));
		Assert.False (Shown ("eventIcon/eventTimer"));
	}

	[Fact]
	public void WithOnlyAGoneEventsRewardLeftTheIconOffersItsClaimAndThenHides ()
	{
		// With no i3355 entry, the icon offers only the pending reward. Tapping it opens the
		// reward dialog directly, without the leaderboard, and after the claim the icon is gone.
		LaunchTown (DataWith ("gu/f", start => start.Remove ("i3355")));
		Assert.Equal ("Claim", Label ("eventIcon/eventIconCompleteLbl"));

		Do ("tap eventIcon");
		Assert.False (Shown ("EventLeaderboard"));
		Do ("tap EventRewardDialog(Clone)/claimButton");
		Until (() => Shown ("rewardGemCloseButton"));
		Do ("tap rewardGemCloseButton");
		Assert.False (Shown ("eventIcon"));
		Assert.Equal (330, Player.Gems);
	}

	[Fact]
	public void ARefusedClaimGrantsNothingAndKeepsTheReward ()
	{
		// Turns the claim answer into an i8/s2 refusal with no i66 or i4 part.
		LaunchTown (DataWith ("claim_reward/f2", answer => {
			answer ["i8"] = "5003";
			answer ["s2"] = "E-500";
			answer.Remove ("i66");
			answer.Remove ("i4");
		}));
		Do ("tap eventIcon");
		Until (() => Shown ("EventRewardDialog(Clone)/claimButton"));
		Do ("tap EventRewardDialog(Clone)/claimButton");
		Until (() => Shown ("ErrorDialog"));
		// Gems stay at their start value and the reward dialog stays open, so the reward can still
		// be claimed.
		Assert.Equal (230, Player.Gems);
		Assert.True (Shown ("EventRewardDialog(Clone)"));
		Assert.False (Shown ("ItemPackBoughtPanel(Clone)"));
	}

	[Fact]
	public void AStartedEventWithoutRanksYetShowsItsPrizes ()
	{
		// Removes event 7001's entry from the leaderboard answer. The prize panel then shows
		// instead of the grid, with this event's own gem count of 500.
		LaunchTown (DataWith ("lb/f", answer => answer ["i322"].AsObject ().Remove ("7001")));
		Do ("tap eventIcon");
		Until (() => Shown ("eventPrizePanel"));
		Assert.Equal ("Dragon Hunt", Label ("EventLeaderboard/titleLbl"));
		Assert.False (Shown ("eventLeaderboardGridView0"));
		Assert.Equal ("Gems", Label ("eventPrizeName1"));
		Assert.Equal ("x 500", Label ("eventPrizeCount1"));
	}
}
