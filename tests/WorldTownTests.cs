/*
 * Drives the town scene end to end through the GameTest helpers. Each test launches the town,
 * either from the default data or from an edited copy, and steers it with tap commands through Do.
 * It advances time with Host.Run or Engine.Step, then checks UI labels, found objects and
 * singleton state. Placed finds a map object by instance id in cIso's objectsArray, and HudShown
 * reads the main HUD container's own active flag. Data edits are made before LaunchTown because
 * the edited string is what LaunchTown receives.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The town map: tapping objects, the townspeople, farm plots and crops, the base and potions
/// markets, the dominion overview and scouting another town.
/// </summary>
public class WorldTownTests : GameTest
{
	/// <summary>
	/// FirstOrDefault gives null when no placed object has the id, so a caller that reads a member
	/// of the result throws a NullReferenceException instead of failing an assertion.
	/// </summary>
	static mIsoObjectExt Placed (string instanceId)
	{
		return Singleton<cIso>.Instance.objectsArray.FirstOrDefault (o => o.InstanceId == instanceId);
	}

	/// <summary>
	/// activeSelf reports only the container's own flag, so an inactive parent would not make this
	/// false.
	/// </summary>
	static bool HudShown {
		get { return Singleton<cHUD>.Instance.hudRefs.hudContainer.activeSelf; }
	}

	#region Objects
	[Fact]
	public void TappingABuildingShowsItsDialogAndIncomeTimerAndInfoShowsItsFigures ()
	{
		LaunchTown ();
		Do ("tap tavern_p1001");
		Assert.Same (Placed ("p1001"), Singleton<cIso>.Instance.SelectedItem);
		Assert.Equal ("Tavern", Label ("isoDlgObjTapped/caption"));
		Assert.NotNull (Find ("isoDlgObjTapped/sellBtn/sellBtnUIButton"));
		// The pattern accepts whole minutes with optional seconds, such as "5m" or "5m 12s", and
		// rejects hours or a seconds-only value.
		Assert.Matches ("^\\d+m( \\d+s)?$", Label ("TimeBar(Clone)/barLblWidget"));

		Do ("tap infoBtnUIButton");
		Assert.Equal ("Tavern", Label ("IsoInfoView(Clone)/nameLabel"));
		Assert.Equal ("40", Label ("IsoInfoView(Clone)/incomeLabel"));
		Assert.Equal ("250", Label ("IsoInfoView(Clone)/sellContainer/sellLabel"));
		Do ("tap IsoInfoView(Clone)/closeButton");
		Assert.Null (Find ("IsoInfoView(Clone)"));
	}

	[Fact]
	public void AfterTappingAFarmPlotABuildingStillOffersSell ()
	{
		LaunchTown ();
		Do ("tap farmPlot_town1011");
		// A farm plot's dialog has no sell button, so the second tap checks that the dialog is
		// rebuilt for the building instead of keeping the plot's layout.
		Assert.Null (Find ("isoDlgObjTapped/sellBtn/sellBtnUIButton"));
		Do ("tap tavern_p1001");
		Assert.NotNull (Find ("isoDlgObjTapped/sellBtn/sellBtnUIButton"));
	}

	[Fact]
	public void UpgradingAWatchTowerRaisesItsLevelForCoins ()
	{
		LaunchTown ();
		Do ("tap watch_tower_p1003");
		Assert.Equal ("Level 1", Label ("DefenceUpgradeLevel(Clone)/level"));
		Do ("tap upgradeBtnUIButton");
		// One second of host time lets the upgrade request finish before the level, the coins and
		// the busy flag are read.
		Host.Run (1f);
		Assert.Equal (2, Placed ("p1003").CurrentUpgradeLevel);
		Assert.Equal ("14600", Label ("coins"));
		Assert.False (Singleton<cIsoUI>.Instance.IsBusy ("p1003"));
	}

	[Fact]
	public void TownspeopleWalkFromTileToNeighbouringWalkableTile ()
	{
		LaunchTown ();
		// Flying townspeople are left out, so every tracked walker is expected to stay on walkable
		// ground.
		Denizen[] walkers = Object.FindObjectsOfType<Denizen> ().Where (d => !d.denizenModel.hasFlight).ToArray ();
		Assert.NotEmpty (walkers);
		int[,] ground = Singleton<cDenizenMap>.Instance.groundMap;
		Coordinates[] last = walkers.Select (d => d.denizenModel.currentTile).ToArray ();
		int steps = 0;
		// 30 × 40 = 1200 frames of 1/30 s each, about 40 seconds of game time.
		for (int frame = 0; frame < 30 * 40; frame++) {
			Engine.Step (1f / 30f);
			for (int i = 0; i < walkers.Length; i++) {
				Coordinates tile = walkers [i].denizenModel.currentTile;
				// A walker still on its previous tile is skipped, so only actual moves are checked
				// and counted.
				if (tile.x == last [i].x && tile.y == last [i].y) {
					continue;
				}
				// x and y may each change by at most one, so diagonal neighbours count as adjacent
				// and any longer jump fails.
				Assert.True (System.Math.Abs (tile.x - last [i].x) <= 1 && System.Math.Abs (tile.y - last [i].y) <= 1, "a jump of more than one tile");
				Assert.NotEqual (kDenizen.BLOCKED_TILE, ground [tile.x, tile.y]);
				last [i] = tile;
				steps++;
			}
		}
		// More than three moves are required across all walkers, so a single stray step is not
		// enough to pass.
		Assert.True (steps > 3, "the townspeople did not walk");
	}
	#endregion

	#region Crops
	[Fact]
	public void AnEmptyPlotListsTheCropsAndPlantingOneSendsItAndPlantsIt ()
	{
		LaunchTown ();
		Do ("tap farmPlot_town1011");
		Do ("tap plantBtnUIButton");
		string[] crops = Find ("CropsDialog(Clone)").GetComponentsInChildren<rCropItem> ().Select (c => c.cropName.text).ToArray ();
		// The sort key puts Wheat first, Corn second and everything else last, so the check
		// ignores the dialog's order but still demands exactly these three names.
		Assert.Equal (new[] { "Wheat", "Corn", "Pumpkin" }, crops.OrderBy (c => c == "Wheat" ? 0 : c == "Corn" ? 1 : 2));

		// The path resolves to the first crop card, which the next assertion shows is Wheat.
		Do ("tap CropsDialog(Clone)/topGrid/CropItem(Clone)");
		Assert.Equal ("Wheat", Label ("CropPlant(Clone)/cropName"));
		Assert.Equal ("50", Label ("CropPlant(Clone)/costCoins"));
		Do ("tap CropPlant(Clone)/plantButton");
		Host.Run (2f);
		Assert.Null (Find ("CropsDialog(Clone)"));
		Assert.Equal (5601, Placed ("town1011").CropItemID);
		Assert.False (Singleton<cIsoUI>.Instance.IsBusy ("town1011"));
	}

	[Fact]
	public void AGrownPlotIsHarvestedForCoins ()
	{
		LaunchTown ();
		Do ("tap farmPlot_town1012");
		// Tapping a grown plot harvests it with no dialog, and the run lets the harvest finish
		// before the plot and the coins are checked.
		Host.Run (1f);
		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotEmpty (Placed ("town1012")));
		Assert.Equal ("15520", Label ("coins"));
	}

	[Fact]
	public void AWiltedPlotIsRevivedWithARegrowthPotionOrCleaned ()
	{
		string data = CopyOfData ();
		Change (data, "gu/f", answer => {
			answer ["i62"] ["b5091"] = JsonNode.Parse ("{\"i57\": 5091, \"i59\": 1765599400, \"i67\": 1}");
			answer ["i62"] ["town1011"] ["i628"] = 5602;
			answer ["i62"] ["town1011"] ["i667"] = 1765590000;
		});
		LaunchTown (data);
		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotWilted (Placed ("town1013")));
		Do ("tap farmPlot_town1013");
		Assert.Equal ("Crops wilted", Label ("YesNoDialog/titleLabel"));
		// Yes spends the regrowth potion, so the plot keeps its crop instead of being cleared and
		// the owned count drops to zero.
		Do ("tap YesNoDialog/yesButton");
		Assert.False (Singleton<cFarming>.Instance.IsFarmPlotWilted (Placed ("town1013")));
		Assert.Equal (5602, Placed ("town1013").CropItemID);
		Assert.Equal (0, Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount);

		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotWilted (Placed ("town1011")));
		Do ("tap farmPlot_town1011");
		// No takes the other branch and leaves the plot empty.
		Do ("tap YesNoDialog/noButton");
		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotEmpty (Placed ("town1011")));
	}

	[Fact]
	public void ACropThePlayerCannotPayForIsNotPlanted ()
	{
		string data = CopyOfData ();
		// The coin label still reads 30 after the attempt, which shows that the failed planting
		// charged nothing.
		SetPlayer (data, ("i22", 30));
		LaunchTown (data);
		Do ("tap farmPlot_town1011");
		Do ("tap plantBtnUIButton");
		Do ("tap CropsDialog(Clone)/topGrid/CropItem(Clone)");
		Do ("tap CropPlant(Clone)/plantButton");
		Host.Run (1f);
		// The yes/no prompt takes the place of planting, and the plot stays empty and not busy.
		Assert.NotNull (Find ("YesNoDialog/yesButton"));
		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotEmpty (Placed ("town1011")));
		Assert.False (Singleton<cIsoUI>.Instance.IsBusy ("town1011"));
		Assert.Equal ("30", Label ("coins"));
	}
	#endregion

	#region Base and potions
	[Fact]
	public void TheBaseMarketShowsEachTabsItemsAndBackReturnsToTheMarket ()
	{
		LaunchTown ();
		Do ("tap menuBtn");
		Do ("tap baseButton");
		rBaseMarket baseMenu = Singleton<cBase>.Instance.baseMarketRef;
		// GetComponentsInChildren skips inactive objects by default, so hidden cards left from
		// another tab are not collected; only labels on objects named "name" are read.
		System.Func<Component, string[]> names = grid => grid.GetComponentsInChildren<UILabel> ().Where (l => l.gameObject.name == "name").Select (l => l.text).ToArray ();
		Assert.Equal (new[] { "Farm Plot", "Tavern", "Barracks" }, names (baseMenu.grid));
		Do ("tap baseDefenceTab");
		Assert.Equal (new[] { "Watch Tower" }, names (baseMenu.grid));
		Do ("tap baseDecoreTab");
		// The decor and floor tabs fill decoreFloorGrid1 instead of grid.
		Assert.Equal (new[] { "Statue" }, names (baseMenu.decoreFloorGrid1));
		Do ("tap baseFloorsTab");
		Assert.Equal (new[] { "Stone Floor" }, names (baseMenu.decoreFloorGrid1));

		// Back hides only the base menu and leaves the market open, while close at the next step
		// removes both.
		Do ("tap baseMenu/backButton");
		Assert.False (baseMenu.gameObject.activeSelf);
		Assert.NotNull (Find ("marketMenu/baseButton"));
		Do ("tap baseButton");
		Do ("tap baseMenu/closeButton");
		Assert.Null (Find ("Market(Clone)/baseMenu"));
		Assert.Null (Find ("marketMenu/baseButton"));
	}

	[Fact]
	public void TheFarmPlotCardShowsItsPriceWhileBelowTheFarmPlotLimit ()
	{
		LaunchTown (DataWith ("gu/f", a => a ["i183"] = 5));
		Do ("tap menuBtn");
		Do ("tap baseButton");
		// Single throws unless exactly one card is named Farm Plot.
		rBuildingMarketItem farmPlot = Singleton<cBase>.Instance.baseMarketRef.grid.GetComponentsInChildren<rBuildingMarketItem> ().Single (i => i.name.text == "Farm Plot");
		Assert.True (farmPlot.coins.activeSelf);
		Assert.Equal ("100", farmPlot.coinsCount.text);
	}

	[Fact]
	public void BuyingDecorPlacesItOnTheMapForCoins ()
	{
		LaunchTown ();
		Do ("tap menuBtn");
		Do ("tap baseButton");
		Do ("tap baseDecoreTab");
		Do ("tap decoreFloorGrid1/item0");
		Assert.Equal ("Statue", Label ("isoDlgPrePurchase/caption"));
		Do ("tap isoDlgPrePurchase/placeBtnUIButton");
		Host.Run (1f);
		Assert.NotNull (Find ("statue_w6001"));
		// The coin label shows that the placement was paid for.
		Assert.Equal ("15280", Label ("coins"));
	}

	[Fact]
	public void ThePotionsMarketListsTheBoostsButTheSuperPotionAndBuysOne ()
	{
		LaunchTown ();
		Do ("tap menuBtn");
		Do ("tap boostsButton");
		rMarketItem[] items = Singleton<cExpansions>.Instance.expansionMarketRef.grid.GetComponentsInChildren<rMarketItem> ();
		// The order is compared exactly, and the list has no super potion.
		Assert.Equal (new[] { "Regrowth Potion", "Energy Potion", "Stamina Potion" }, items.Select (i => i.name.text));

		// The path resolves to the first market card, which is the Regrowth Potion.
		Do ("tap grid/marketExpansionItem(Clone)");
		Assert.Equal ("Regrowth Potion", Label ("MultiPurchaseDlg(Clone)/itemName"));
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Host.Run (1f);
		Assert.Null (Find ("MultiPurchaseDlg(Clone)"));
		Assert.True (Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount > 0);

		Do ("tap expansionMenu/backButton");
		Assert.NotNull (Find ("marketMenu/boostsButton"));
	}
	#endregion

	#region Dominion and spy mode
	[Fact]
	public void DominionCountsTheTownAndHarvestsEveryGrownPlot ()
	{
		LaunchTown ();
		Do ("tap moreBtn");
		Do ("tap dominionBtn");
		Assert.Equal ("2", Label ("DominionDialog(Clone)/buildingsCount"));
		Assert.Equal ("1", Label ("DominionDialog(Clone)/defenceCount"));
		Assert.Equal ("3", Label ("DominionDialog(Clone)/farmPlotsCount"));
		Assert.Equal ("1", Label ("DominionDialog(Clone)/grownCount"));
		Assert.Equal ("40", Label ("DominionDialog(Clone)/incomeValue"));

		// Harvest all brings the coins to the same 15520 as harvesting town1012 on its own, which
		// is consistent with one grown plot.
		Do ("tap harvestAllButton");
		Host.Run (1f);
		Assert.True (Singleton<cFarming>.Instance.IsFarmPlotEmpty (Placed ("town1012")));
		Assert.Equal ("0", Label ("DominionDialog(Clone)/grownCount"));
		Assert.Equal ("15520", Label ("coins"));

		Do ("tap DominionDialog(Clone)/cancelButton");
		Assert.Null (Find ("DominionDialog(Clone)"));
	}

	[Fact]
	public void ScoutingShowsTheOtherTownWithTheSpyHudAndBackRestoresTheOwnTown ()
	{
		LaunchTown ();
		Do ("tap sliderButton");
		// SendMessage calls the cell button's OnClick handler directly instead of tapping it, and
		// First throws if no chat cell shows Rowan.
		Find ("chatRef/messageList").GetComponentsInChildren<UserCell> ().First (c => c.username.text == "Rowan").button.SendMessage ("OnClick");
		Do ("tap scoutButton");
		Host.Run (2f);
		Assert.True (Singleton<cData>.Instance.GameData.IsSpyMode);
		Assert.Equal ("Ravenhold", Label ("SpyHUD(Clone)/playerNameLabel"));
		Assert.Equal ("Level 7", Label ("SpyHUD(Clone)/levelLabel"));
		// In spy mode the main HUD is hidden and the player's own tavern is gone from the map.
		Assert.False (HudShown);
		Assert.Null (Find ("tavern_p1001"));
		Assert.False (Singleton<SNSLoader>.Instance.isShowing);

		Do ("tap tavern_spy2001");
		Assert.Equal ("Tavern", Label ("IsoInfoView(Clone)/nameLabel"));
		// The info view opened on another town's building has no sell section.
		Assert.Null (Find ("IsoInfoView(Clone)/sellContainer"));
		Do ("tap IsoInfoView(Clone)/closeButton");

		Do ("tap SpyHUD(Clone)/backButton");
		Host.Run (1f);
		Assert.False (Singleton<cData>.Instance.GameData.IsSpyMode);
		Assert.Null (Find ("SpyHUD(Clone)"));
		Assert.NotNull (Find ("tavern_p1001"));
		// Going back removes the scouted town's objects and rebuilds the player's own.
		Assert.Null (Find ("tavern_spy2001"));
		Assert.True (HudShown);
		Assert.False (Singleton<SNSLoader>.Instance.isShowing);
	}
	#endregion
}
