/*
 * Drives the hub through the Jobs button and the Lonely Desert, then checks the labels, tiles and
 * sprites each view builds. It also checks the dominion dialog's count of growing plots.
 */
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
	/// <summary>
	/// Opens the first zone and then its first hub, waiting 2 and 3 seconds for each view to build.
	/// </summary>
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
		// With the jobs-opened flag already set, Jobs must go straight to a hub and skip the zone
		// view. The second tile must show as completed and the first at 25%.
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
		// Tile 4 is the last quest tile shown. Tiles 5 to 9 must have no tile and no locked or
		// completed icon.
		for (int i = 5; i < 10; i++) {
			Assert.Null (Find ("questTileList" + i));
			Assert.Null (Find ("questLockedIconList" + i));
			Assert.Null (Find ("questCompletedIconList" + i));
		}
	}

	[Fact]
	public void TheCompletionViewShowsAStarPerEvolutionOfTheRewardHero ()
	{
		string data = CopyOfData ();
		Change (data, "job/perform_job", answer => {
			answer ["i212"] = 1;
			answer ["i3150"] = 1;
			// The reward hero is given f135 of 3, and exactly three evolution stars must appear,
			// all under the reward hero container.
			answer ["i3160"] = JsonNode.Parse ("{\"h99\": {\"i57\": \"1001\", \"f135\": 3}}");
		});
		LaunchTown (data);
		OpenLonelyDesert ();
		Do ("tap questTileList0");
		Do ("tap questButton");
		Host.Run (4f);
		Do ("tap QuestRewardPanel(Clone)/closeButton");
		Host.Run (2f);
		Do ("tap HubCompletionView(Clone)/dialogContainer/chestButton");
		Host.Run (1f);
		Do ("tap rewardItemContainer/rewardGemCloseButton");
		Host.Run (1f);
		string[] stars = Find ("HubCompletionView(Clone)").GetComponentsInChildren<UISprite> ().Where (s => s.name.StartsWith ("evolutionStar")).Select (s => s.transform.parent.name).ToArray ();
		Assert.Equal (new[] { "rewardHeroContainer", "rewardHeroContainer", "rewardHeroContainer" }, stars);
	}

	[Fact]
	public void DominionDoesNotCountAWiltedPlotAsGrowing ()
	{
		LaunchTown ();
		// The default town data holds town1013 as a wilted plot, so the dominion's growing count
		// must stay at 0.
		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotWilted (Singleton<cIso>.Instance.objectsArray.First (o => o.InstanceId == "town1013")));
		Do ("tap moreBtn");
		Do ("tap dominionBtn");
		Assert.Equal ("0", Label ("DominionDialog(Clone)/growingCount"));
	}

	[Fact]
	public void TappingTheHubEnergyFigureOpensTheEnergyInfoOnEachVisit ()
	{
		LaunchTown ();
		OpenLonelyDesert ();
		Do ("tap HubHUD(Clone)/topHUD/playerEnergy");
		Assert.Equal ("Energy", Label ("playerEnergy/hudInfoDialog(Clone)/title"));
		// Closing the hub and reopening it through Jobs checks that the energy info still opens on
		// the second visit.
		Do ("tap HubHUD(Clone)/topHUD/closeButton");
		Do ("tap questsBtn");
		Host.Run (3f);
		Do ("tap HubHUD(Clone)/topHUD/playerEnergy");
		Assert.Equal ("Energy", Label ("playerEnergy/hudInfoDialog(Clone)/title"));
	}
}
