using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 16: the game tick and the HUD's timers, going on after an error, storing an object and
/// the reload of a reconnect.
/// </summary>
public class TickRecoveryTests : GameTest
{
	[Fact]
	public void EnergyBelowItsMaximumRisesOnItsTimer ()
	{
		string data = DataWith ("gu/f", start => start ["i260"] = 2);
		Change (data, "poll/f", poll => poll ["i4"].AsObject ().Remove ("i99"));
		LaunchTown (data);
		Assert.True (Until (() => Label ("energy") == "39/50", 40f));
	}

	[Fact]
	public void AfterAnErrorWhoseWayOnIsOkRequestsAndPollsGoOn ()
	{
		string data = CopyOfData ();
		string board = File.ReadAllText (Path.Combine (data, "lb", "f.json"));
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
		Assert.True (Until (() => server.To ("/poll/f").Count > polls, 65f));
	}
}
