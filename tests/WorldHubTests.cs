using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The hub: its progress after a restart, its unused quest tiles, the completion view's stars and
/// the energy info of its HUD; the dominion's growing plots.
/// </summary>
public class WorldHubTests : GameTest
{
	void OpenLonelyDesert ()
	{
		Do ("tap questsBtn");
		Do ("tap zone1ButtonList0/Zone1Button");
		Host.Run (2f);
		Do ("tap hubButtonList0/Button1");
		Host.Run (3f);
	}

	[Fact]
	public void AHubOpenedFromTheKeptFlagShowsTheUsersJobs ()
	{
		PlayerPrefs.SetInt (kServer.UDK_ARE_JOBS_OPENED_PREVIOUSLY, 1);
		LaunchTown ();
		Do ("tap questsBtn");
		Host.Run (3f);
		Assert.Null (Find ("ZoneHUD(Clone)"));
		Assert.NotNull (Find ("questCompletedIconList1"));
		Do ("tap questTileList0");
		Assert.Equal ("25%", Label ("normalQuestStrip/questProgressLabel"));
	}

	[Fact]
	public void TilesWithoutAQuestHideTheirIcons ()
	{
		LaunchTown ();
		OpenLonelyDesert ();
		Assert.NotNull (Find ("questTileList4"));
		for (int i = 5; i < 10; i++) {
			Assert.Null (Find ("questTileList" + i));
			Assert.Null (Find ("questLockedIconList" + i));
			Assert.Null (Find ("questCompletedIconList" + i));
		}
	}
}
