/*
 * Checks that play goes on after interruptions: the energy timer, requests and polls after an
 * error whose action is continue, a stored object sent with the moves after a restart, and a
 * reconnect that rebuilds the HUD. Errors are injected by rewriting answers in a copy of the data
 * folder.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The game tick and the HUD's timers, going on after an error, storing an object and
/// the reload of a reconnect.
/// </summary>
public class TickRecoveryTests : GameTest
{
	[Fact]
	public void EnergyBelowItsMaximumRisesOnItsTimer ()
	{
		LaunchTown (DataWith ("gu/f", start => start ["i260"] = 2));
		// Waits up to 40 seconds of game time for the energy label to reach 39/50.
		Assert.True (Until (() => Label ("energy") == "39/50", 40f));
	}

	[Fact]
	public void AfterAnErrorWhoseWayOnIsOkRequestsAndPollsGoOn ()
	{
		string data = CopyOfData ();
		string board = File.ReadAllText (Path.Combine (data, "lb", "f.json"));
		// The leaderboard answer becomes an error whose s6 is continue. The real board is written
		// back after the error is dismissed, so the second open receives it.
		Answer (data, "lb/f", "{\"i8\":\"5003\",\"s2\":\"5023\",\"s3\":\"Come back later.\",\"s6\":\"continue\"}");
		LaunchTown (data);
		Do ("tap leaderboardsBtn");
		Host.Run (1f);
		Do ("tap ErrorDialog/actionButton");
		Answer (data, "lb/f", board);
		Do ("tap LeaderboardPanel(Clone)/closeButton");
		Do ("tap leaderboardsBtn");
		Assert.True (Until (() => Find ("ChampionshipRewardPanel/closeButton") != null));
		int polls = server.To ("/poll/f").Count;
		// Polls must still arrive within 65 seconds after the error.
		Assert.True (Until (() => server.To ("/poll/f").Count > polls, 65f));
	}

	[Fact]
	public void AStoredObjectIsSentWithTheMovesAndStaysStoredAtTheNextStart ()
	{
		string data = CopyOfData ();
		string prefs = Path.Combine (data, "prefs.json");
		// Player prefs are kept in a file inside the data copy so that they outlast Relaunch.
		Engine.PrefsPath = prefs;
		LaunchTown (data);
		Do ("tap tavern_p1001");
		Do ("tap rotateBtnUIButton");
		Do ("tap watch_tower_p1003");
		Do ("tap storeBtnUIButton");
		Relaunch (prefs);
		Assert.DoesNotContain (Singleton<cIso>.Instance.objectsArray, o => o.InstanceId == "p1003");
		Assert.True (Until (() => server.To ("/de/f").Count > 0, 35f));
		string form = WebUtility.UrlDecode (server.To ("/de/f").Single ().Body);
		// Everything after objects= is parsed as JSON, so objects must be the last field of the
		// form.
		JsonNode objects = JsonNode.Parse (form.Substring (form.IndexOf ("objects=") + "objects=".Length));
		Assert.Equal (1, (int)objects ["p1003"] [kServer.CW_IS_STORED]);
		Assert.True ((bool)objects ["p1001"] ["flipped"]);
	}

	[Fact]
	public void AReconnectShowsTheFreshHudWithNoEarlierViewOverIt ()
	{
		string data = CopyOfData ();
		string board = File.ReadAllText (Path.Combine (data, "lb", "f.json"));
		Answer (data, "lb/f", "{\"i8\":\"5003\",\"s2\":\"5023\",\"s3\":\"Come back later.\",\"s6\":\"reconnect\"}");
		LaunchTown (data);
		Do ("tap leaderboardsBtn");
		Host.Run (1f);
		Do ("tap ErrorDialog/actionButton");
		// The reconnect action reloads the game, so the test waits for loading to complete and
		// dismisses the announcement that follows. Only then can it check that no leaderboard
		// panel is left over the HUD.
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f));
		Host.Run (1f);
		Do ("tap AnnouncementDialog(Clone)/okButton");
		Assert.Null (Find ("LeaderboardPanel(Clone)"));
		Assert.NotNull (Find ("leaderboardsBtn"));
	}
}
