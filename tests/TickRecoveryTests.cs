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
}
