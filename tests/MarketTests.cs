/*
 * Drives the market and its related views through the running game. Each test launches against a
 * server data folder, often a copy with one answer changed or replaced. It then taps through the
 * UI by object path and checks both the shown labels and the player data held by the singletons.
 * Purchases, sales, drinks and trades go to the server, and the answer the test provides decides
 * what the game then shows and stores. The helpers at the top open views in the order the game
 * needs, and Dispose turns the store's paid flag off before the shared teardown resets the engine.
 */
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The market and what it sells: main menu, buying and selling, army and armory,
/// boosts and refills, premium market, VIP, item packs, daily bonus, vault and inventory.
/// </summary>
public class MarketTests : GameTest
{
	/// <summary>The owned count shown on the open list's cell.</summary>
	static string Owned (int item)
	{
		// The path is relative, so it matches the item cell of whichever list is open. Label fails
		// the test when the cell or its ownedCount label is missing.
		return Label ("grid/item" + item + "/unlockedState/ownedItems/ownedCount");
	}

	/// <summary>
	/// Read from the live player data on each call, so it reflects the last server answer the game
	/// applied rather than any label.
	/// </summary>
	static int Gold {
		get { return Singleton<cData>.Instance.PlayerData.Gold; }
	}

	/// <summary>
	/// Like Gold, read live from the player data; the default start data has 230 gems.
	/// </summary>
	static int Gems {
		get { return Singleton<cData>.Instance.PlayerData.Gems; }
	}

	/// <summary>Opens the market from the HUD and closes the starter pack shown on top of it.</summary>
	static void OpenMarket ()
	{
		// Opening the market also shows the starter pack over it, as the first test checks, so the
		// pack is closed before any market button is tapped.
		Do ("tap menuBtn");
		Do ("tap ItemPack(Clone)/closeButton");
	}

	static void OpenWeapons ()
	{
		OpenMarket ();
		// The army market comes first, then its weapons tab. Afterwards grid/itemN paths refer to
		// this tab's cells, with item0 being the Iron Sword in the default data.
		Do ("tap armyButton");
		Do ("tap weaponsTab");
	}

	public override void Dispose ()
	{
		// Some tests turn store payment on. Turning it off before the base teardown lets later
		// tests start with purchases unpaid, as AnUnpaidGemPackGrantsNothing expects.
		AppStore.SetPaid (false);
		base.Dispose ();
	}

	[Fact]
	public void MarketMenuOpensEachSectionAndCloseCloses ()
	{
		Launch ();
		Do ("tap menuBtn");
		Assert.NotNull (Find ("Market(Clone)/marketMenu"));
		// The starter pack opens together with the market, before any section is chosen.
		Assert.Equal ("Starter Pack", Label ("ItemPack(Clone)/itemPackLabel"));
		Do ("tap ItemPack(Clone)/closeButton");
		Assert.Null (Find ("ItemPack(Clone)"));

		Do ("tap armyButton");
		// A section replaces the main menu inside the Market view instead of stacking on it, and
		// its back button brings the main menu back.
		Assert.Null (Find ("Market(Clone)/marketMenu"));
		Assert.Equal ("Soldiers", Label ("armyMenu/SoldierCell/name"));
		Do ("tap armyMenu/backButton");
		Do ("tap baseButton");
		Assert.NotNull (Find ("Market(Clone)/baseMenu"));
		Do ("tap baseMenu/backButton");
		Do ("tap boostsButton");
		Assert.NotNull (Find ("Market(Clone)/expansionMenu"));
		Do ("tap expansionMenu/backButton");
		Do ("tap diamondsButton");
		Assert.Equal ("Gems & Gold", Label ("PremiumMarket(Clone)/titleLabel"));
		Do ("tap PremiumMarket(Clone)/closeButton");
		Assert.Null (Find ("PremiumMarket(Clone)"));
		Do ("tap itemPackIcon");
		Assert.NotNull (Find ("ItemPack(Clone)"));
		Do ("tap ItemPack(Clone)/closeButton");
		Do ("tap vipButton");
		Assert.Equal ("V1", Label ("Vip(Clone)/mainView/currentTierBadgeNumber"));
		Do ("tap Vip(Clone)/closeButton");
		Assert.Null (Find ("Vip(Clone)"));
		Do ("tap altarButton");
		Assert.NotNull (Find ("AltarMainPanel(Clone)"));
		// The altar panel is closed with the escape key, which must leave the market menu open
		// beneath it.
		Do ("key escape");
		Assert.Null (Find ("AltarMainPanel(Clone)"));

		Assert.NotNull (Find ("Market(Clone)/marketMenu"));
		Do ("tap marketMenu/closeButton");
		Assert.Null (Find ("Market(Clone)"));
		// Closing the menu must also clear the market's open flag, not just remove the view, and
		// the HUD must be present again.
		Assert.False (Singleton<cMarket>.Instance.isOpen);
		Assert.NotNull (Find ("HUD/hudContainer"));
	}

	[Fact]
	public void BuyingAWeaponSendsThePurchaseAndAddsItForItsPrice ()
	{
		Launch ();
		OpenWeapons ();
		Assert.Equal ("Iron Sword", Label ("grid/item0/name"));
		Do ("tap grid/item0");
		// This is the price of one Iron Sword. With the default 15400 gold, buying one leaves
		// 15400 - 120 = 15280 and raises the owned count from 10 to 11.
		Assert.Equal ("120", Label ("MultiPurchaseDlg(Clone)/coinsGrp/coinsCost"));
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		// Runs frames so the purchase request reaches the server and its answer is applied before
		// the checks.
		Host.Run (1f);
		Assert.Null (Find ("MultiPurchaseDlg(Clone)"));
		Assert.Equal ("11", Owned (0));
		Assert.Equal (15280, Gold);
		Assert.Equal ("15280", Label ("armyMenu/coinsLabel"));
		// The inventory store is checked as well, so the cell label and the inventory must agree.
		Assert.Equal (11, Singleton<cInventory>.Instance.GetInventorytemCount (6001, 6, null));
	}

	[Fact]
	public void SliderSetsTheCountAndTotalAndBuyBuysThatMany ()
	{
		string data = CopyOfData ();
		// The answer's owned count is the count the request asked for (the 7th value after dp/f/).
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5005\",\"i55\":\"{{5}}\",\"i58\":\"w6002\",\"i59\":1765600000,\"i67\":{{6}},\"i66\":{\"i22\":14200}}");
		Launch (data);
		OpenWeapons ();
		Do ("tap grid/item2");
		Assert.Equal ("Battle Axe", Label ("MultiPurchaseDlg(Clone)/itemName"));
		// The slider is set directly, and the dialog must follow it. At 0.2 it asks for 3 Battle
		// Axes at 400 each, 1200 gold, and 15400 - 1200 = 14200 is the gold this answer returns.
		Find ("MultiPurchaseDlg(Clone)/slider").GetComponent<UISlider> ().value = 0.2f;
		Assert.Equal ("3", Label ("MultiPurchaseDlg(Clone)/itemQuantity"));
		Assert.Equal ("1200", Label ("MultiPurchaseDlg(Clone)/coinsGrp/coinsCost"));
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Host.Run (1f);
		Assert.Equal ("3", Owned (2));
		Assert.Equal (14200, Gold);
	}

	[Fact]
	public void APurchaseTheServerRefusesKeepsCountAndGoldAndSaysSo ()
	{
		string data = CopyOfData ();
		// This answer lacks the item and balance fields the accepted answers carry. The game must
		// treat it as a refusal, keep the count at 10 and the gold at 15400, and show the Oops
		// dialog.
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5002\",\"i55\":\"{{5}}\"}");
		Launch (data);
		OpenWeapons ();
		Do ("tap grid/item0");
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Host.Run (1f);
		Assert.Equal ("Oops!", Label ("CommonDialog/titleLabel"));
		Assert.Equal ("10", Owned (0));
		Assert.Equal (15400, Gold);
		Assert.Equal (10, Singleton<cInventory>.Instance.GetInventorytemCount (6001, 6, null));
	}

	[Fact]
	public void GoldShortOfThePriceOffersTheVaultThenTheGoldMarket ()
	{
		// The player holds 300 gold and 500 in the vault. One Battle Axe at 400 is 100 short of
		// the gold on hand but within gold plus vault, so the vault dialog is offered.
		string data = DataWithPlayer (("i22", 300), ("i172", 500));
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5005\",\"i55\":\"{{5}}\",\"i58\":\"w6002\",\"i59\":1765600000,\"i67\":1,\"i66\":{\"i22\":0,\"i172\":400}}");
		Launch (data);
		OpenWeapons ();
		Do ("tap grid/item2");
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		// The dialog shows the full price, and its message contains the 100 shortfall.
		Assert.Equal ("400", Label ("VaultDialog(Clone)/costLabel"));
		Assert.Contains ("100", Label ("VaultDialog(Clone)/messageLabel"));
		Do ("tap VaultDialog(Clone)/useVaultButton");
		Host.Run (1f);
		Assert.Equal ("1", Owned (2));
		// The answer empties the gold and leaves 400 in the vault: 300 + 500 - 400 = 400.
		Assert.Equal (0, Gold);
		Assert.Equal (400, Singleton<cData>.Instance.PlayerData.BankCoins);

		// 0 gold and 400 in the vault fall short of 400 x 2.
		Do ("tap grid/item2");
		// In this dialog 0.1 on the slider selects the two-axe count, which the vault can no
		// longer cover, so no vault dialog opens.
		Find ("MultiPurchaseDlg(Clone)/slider").GetComponent<UISlider> ().value = 0.1f;
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Assert.Null (Find ("VaultDialog(Clone)"));
		Assert.Equal ("Not Enough Gold", Label ("YesNoDialog/titleLabel"));
		Do ("tap YesNoDialog/yesButton");
		Assert.NotNull (Find ("PremiumMarket(Clone)"));
		// The yes button only opens the premium market and buys nothing, so the inventory still
		// holds just the first axe.
		Assert.Equal (1, Singleton<cInventory>.Instance.GetInventorytemCount (6002, 6, null));
	}

	[Fact]
	public void TooFewGemsOpensTheNotEnoughGemsDialogAndCancelLeavesTheMarket ()
	{
		// The player has 10 gems against the 25-gem price of item3.
		Launch (DataWithPlayer (("i17", 10)));
		OpenWeapons ();
		Do ("tap grid/item3");
		Assert.Equal ("25", Label ("MultiPurchaseDlg(Clone)/diamondsGrp/diamondsCost"));
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Assert.Equal ("Not Enough Gems", Label ("YesNoDialog/titleLabel"));
		// Declining leaves the army menu open and sends nothing, so gems stay at 10.
		Do ("tap YesNoDialog/noButton");
		Assert.Null (Find ("YesNoDialog"));
		Assert.Null (Find ("PremiumMarket(Clone)"));
		Assert.NotNull (Find ("armyMenu"));
		Assert.Equal (10, Gems);
	}

	[Fact]
	public void SellingFromTheArmorySendsTheSaleAndPaysThePlayer ()
	{
		Launch ();
		Do ("tap moreBtn");
		Do ("tap armoryBtn");
		// The armory lists the ten owned Iron Swords. One sells for 60, half its 120 buying price,
		// so gold goes from 15400 + 60 to 15460.
		Assert.Equal ("x10", Label ("weaponsList/item0/count"));
		Do ("tap weaponsList/item0");
		Assert.Equal ("Iron Sword", Label ("MultiSellDlg(Clone)/itemName"));
		Assert.Equal ("60", Label ("MultiSellDlg(Clone)/coinsGrp/coinsCost"));
		Do ("tap MultiSellDlg(Clone)/sellButton");
		Host.Run (1f);
		Assert.Null (Find ("MultiSellDlg(Clone)"));
		Assert.Equal ("x9", Label ("weaponsList/item0/count"));
		// The unequipped count is shown over the 12 soldiers: 10/12 before the sale and 9/12 after
		// it.
		Assert.Equal ("9/12", Label ("weaponsUnequipedLblCount"));
		Assert.Equal (15460, Gold);
	}

	[Fact]
	public void ArmyMarketListsWeaponsArmoursAndMountsWithLevelLocks ()
	{
		Launch ();
		OpenMarket ();
		Do ("tap armyButton");
		// In the default data a soldier costs 50 gold and 12 are owned.
		Assert.Equal ("50", Label ("SoldierCell/unlockedState/coins/coinsCount"));
		Assert.Equal ("12", Label ("SoldierCell/unlockedState/ownedItems/ownedCount"));
		Do ("tap weaponsTab");
		Assert.Equal ("Iron Sword", Label ("grid/item0/name"));
		Assert.Equal ("8", Label ("grid/item0/unlockedState/attack/attackCount"));
		Assert.Equal ("Rune Spear", Label ("grid/item4/name"));
		// The Rune Spear unlocks at level 20, so its cell shows the locked state and has no
		// unlocked state at all.
		Assert.Equal ("20", Label ("grid/item4/lockedState/unlockLevelCount"));
		Assert.Null (Find ("grid/item4/unlockedState"));
		Do ("tap armoursTab");
		Assert.Equal ("Leather Armour", Label ("grid/item0/name"));
		Assert.Equal ("8", Owned (0));
		Do ("tap vehiclesTab");
		Assert.Equal ("War Horse", Label ("grid/item0/name"));
		Assert.Equal ("Griffin", Label ("grid/item1/name"));
		Do ("tap armyMenu/closeButton");
		Assert.Null (Find ("Market(Clone)"));
	}

	[Fact]
	public void ArmorySortsByAttackDefenceAndSpareAndOpensEachMarket ()
	{
		Launch ();
		Do ("tap moreBtn");
		Do ("tap armoryBtn");
		Assert.Equal ("Equipment used during attack", Label ("equipmentsTitleLbl"));
		// The selected sort tab's button is disabled, which is how these checks tell which tab is
		// active.
		Assert.False (Find ("armoryViewRef/attackBtn").GetComponent<UIButton> ().isEnabled);
		Assert.Equal ("10/12", Label ("weaponsUnequipedLblCount"));
		Assert.Equal ("x8", Label ("armorsList/item0/count"));
		Do ("tap defenceBtn");
		Assert.Equal ("Equipment used during defense", Label ("equipmentsTitleLbl"));
		Assert.False (Find ("armoryViewRef/defenceBtn").GetComponent<UIButton> ().isEnabled);
		Assert.NotNull (Find ("weaponsList/item0"));
		Do ("tap spareBtn");
		Assert.Equal ("Spare equipment", Label ("equipmentsTitleLbl"));
		// 12 soldiers use all 10 swords and 8 armours: nothing is spare.
		Assert.Null (Find ("weaponsList/item0"));
		Assert.Null (Find ("armorsList/item0"));

		// Each market button replaces the armory's stats view with the army menu on the matching
		// tab, and closing the army menu brings the armory back.
		Do ("tap weaponsMarketButton");
		Assert.Null (Find ("stats(Clone)"));
		Assert.Equal ("Iron Sword", Label ("armyMenu/itemsList/grid/item0/name"));
		Do ("tap armyMenu/closeButton");
		Assert.NotNull (Find ("stats(Clone)/armoryViewRef"));
		Do ("tap armorsMarketButton");
		Assert.Equal ("Leather Armour", Label ("armyMenu/itemsList/grid/item0/name"));
		Do ("tap armyMenu/closeButton");
		Do ("tap mountsMarketButton");
		Assert.Equal ("War Horse", Label ("armyMenu/itemsList/grid/item0/name"));
	}

	[Fact]
	public void TheSpareTabStillListsSpareItemsAfterComingBackFromAMarket ()
	{
		// 5 soldiers use 5 of the 10 swords: 5 are spare.
		Launch (DataWithPlayer (("i15", 5)));
		Do ("tap moreBtn");
		Do ("tap armoryBtn");
		Do ("tap spareBtn");
		// Both before and after visiting the market, the spare tab must still be selected and list
		// the five spare swords.
		Assert.Equal ("x5", Label ("weaponsList/item0/count"));
		Do ("tap weaponsMarketButton");
		Do ("tap armyMenu/closeButton");
		Assert.Equal ("Spare equipment", Label ("equipmentsTitleLbl"));
		Assert.Equal ("x5", Label ("weaponsList/item0/count"));
	}

	[Fact]
	public void APotionPackIsBoughtWithGems ()
	{
		string data = CopyOfData ();
		// The answer grants 5 potions and leaves 225 gems (230 - 5). The cell and the menu's gem
		// label must both show this.
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5005\",\"i55\":\"{{5}}\",\"i58\":\"b5091\",\"i59\":1765600000,\"i67\":5,\"i66\":{\"i17\":225}}");
		Launch (data);
		OpenMarket ();
		Do ("tap boostsButton");
		Assert.Equal ("Regrowth Potion", Label ("grid/marketExpansionItem(Clone)/name"));
		Do ("tap grid/marketExpansionItem(Clone)");
		// By default a potion pack is sold five at a time, for 5 gems.
		Assert.Equal ("5", Label ("MultiPurchaseDlg(Clone)/itemQuantity"));
		Assert.Equal ("5", Label ("MultiPurchaseDlg(Clone)/diamondsGrp/diamondsCost"));
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Host.Run (1f);
		Assert.Equal ("5", Label ("grid/marketExpansionItem(Clone)/unlockedState/ownedItems/ownedCount"));
		Assert.Equal (225, Gems);
		Assert.Equal ("225", Label ("expansionMenu/diamondsLabel"));
	}

	[Fact]
	public void ThePotionSliderUpdatesTheShownGemCostEvenWhenThePackAlsoHasAGoldPrice ()
	{
		// This gives pack 5091 a gold price as well, so the dialog has both costs. The gem cost
		// must still follow the slider: 0.2 gives 15 potions for 15 gems.
		Launch (DataWith ("gu/f", start => start ["i767"] ["5091"] ["coins"] = 100));
		OpenMarket ();
		Do ("tap boostsButton");
		Do ("tap grid/marketExpansionItem(Clone)");
		Find ("MultiPurchaseDlg(Clone)/slider").GetComponent<UISlider> ().value = 0.2f;
		Assert.Equal ("15", Label ("MultiPurchaseDlg(Clone)/itemQuantity"));
		Assert.Equal ("15", Label ("MultiPurchaseDlg(Clone)/diamondsGrp/diamondsCost"));
	}

	[Fact]
	public void APotionPackAlreadyAtItsMaxCountIsBoughtOneAtATimeNotZero ()
	{
		// A maxCount of 5 equals the count the first purchase below brings the player to.
		string data = DataWith ("gu/f", start => start ["i767"] ["5091"] ["maxCount"] = 5);
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5005\",\"i55\":\"{{5}}\",\"i58\":\"b5091\",\"i59\":1765600000,\"i67\":5,\"i66\":{\"i17\":225}}");
		Launch (data);
		OpenMarket ();
		Do ("tap boostsButton");
		Do ("tap grid/marketExpansionItem(Clone)");
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Host.Run (1f);
		// 5 owned of at most 5.
		Do ("tap grid/marketExpansionItem(Clone)");
		Do ("tap MultiPurchaseDlg(Clone)/buyBtn");
		Host.Run (1f);
		// The count is the 7th value after dp/f/.
		Assert.Equal ("1", server.To ("/dp/f") [1].Path.Split ('/') [9]);
	}

	/// <summary>Tries the first quest of the first hub of the first zone.</summary>
	static void AttemptQuest ()
	{
		// The waits after the zone and hub taps let their views load before the next tap.
		Do ("tap questsBtn");
		Do ("tap Zone1Button");
		Host.Run (2f);
		Do ("tap Button1");
		Host.Run (2f);
		Do ("tap questTileList0");
		Do ("tap questButton");
	}

	[Fact]
	public void DrinkingEnergyPotionsSendsTheDrinkAndRefillsTheBar ()
	{
		// The start data sets i99 to 0, and auto drink is turned off, so attempting the quest
		// opens the refill dialog instead of drinking on its own. The pref is stored before Launch
		// so it is in place when the game starts.
		string data = DataWithPlayer (("i99", 0));
		Answer (data, "drink_potion/energy", "{\"i8\":\"5005\",\"i67\":1,\"i4\":{\"i99\":10}}");
		PlayerPrefs.SetInt ("IS_AUTO_DRINK_ENABLE", 0);
		Launch (data);
		AttemptQuest ();
		Assert.Equal ("Refill Energy", Label ("RefillDialog(Clone)/titleLabel"));
		Assert.Equal ("3", Label ("RefillDialog(Clone)/ownedCountLabel"));
		// Half the slider picks 2 of the 3 owned potions. After drinking, 3 - 2 = 1 is left, and
		// the energy of 10 comes from the drink answer.
		Find ("RefillDialog(Clone)/slider").GetComponent<UISlider> ().value = 0.5f;
		Assert.Equal ("2", Label ("RefillDialog(Clone)/quantityLabel"));
		Do ("tap RefillDialog(Clone)/drinkButton");
		Host.Run (1f);
		Assert.Null (Find ("RefillDialog(Clone)"));
		Assert.Equal (10, Singleton<cData>.Instance.PlayerData.Energy);
		Assert.Equal ("10/50", Singleton<cHUD>.Instance.hudRefs.energy.text);
		Assert.Equal (1, Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount);
	}

	[Fact]
	public void BuyMoreBuysPotionPacksAndReturnsToTheRefillAndAutoDrinkIsKept ()
	{
		string data = DataWithPlayer (("i99", 0));
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5005\",\"i55\":\"{{5}}\",\"i58\":\"b5092\",\"i59\":1765600000,\"i67\":8,\"i66\":{\"i17\":227}}");
		PlayerPrefs.SetInt ("IS_AUTO_DRINK_ENABLE", 0);
		Launch (data);
		AttemptQuest ();
		// Buy more closes the refill dialog and opens the boost purchase. After buying, the refill
		// dialog returns with the answer's 8 owned potions and 230 - 3 = 227 gems.
		Do ("tap RefillDialog(Clone)/buyMoreButton");
		Assert.Null (Find ("RefillDialog(Clone)"));
		Assert.Equal ("3", Label ("BoostPurchaseDialog(Clone)/gemsValueLabel"));
		Do ("tap BoostPurchaseDialog(Clone)/buyButton");
		Host.Run (1f);
		Assert.Null (Find ("BoostPurchaseDialog(Clone)"));
		Assert.Equal ("8", Label ("RefillDialog(Clone)/ownedCountLabel"));
		Assert.Equal (227, Gems);

		// The toggle must update both the game data flag and the stored pref.
		Do ("tap RefillDialog(Clone)/autoDrinkToggle");
		Assert.True (Singleton<cData>.Instance.GameData.IsAutoDrinkEnable);
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_AUTO_DRINK_ENABLE", 0));
	}

	[Fact]
	public void TradingGemsForGoldSendsTheTradeAppliesTheAnswerAndShowsSuccess ()
	{
		Launch ();
		Do ("tap coinsBtn");
		// The pack gives 1000 gold for 10 gems: 15400 + 1000 = 16400 gold and 230 - 10 = 220 gems.
		Assert.Equal ("1000", Label ("PremiumMarket(Clone)/scroll/grid/item0/amountLabel"));
		Do ("tap PremiumMarket(Clone)/scroll/grid/item0");
		Host.Run (1f);
		Assert.Equal (16400, Gold);
		Assert.Equal (220, Gems);
		Assert.Equal ("16400", Label ("PremiumMarket(Clone)/coinsLabel"));
		Assert.Equal ("Success", Label ("CommonDialog/titleLabel"));
		Do ("tap CommonDialog/okButton");
		Do ("tap PremiumMarket(Clone)/closeButton");
		Assert.Null (Find ("PremiumMarket(Clone)"));
		// The HUD coin label must show the new gold once the premium market closes.
		Assert.Equal ("16400", Label ("coins"));
	}

	[Fact]
	public void AGoldPackCostingMoreGemsThanHeldIsNotTraded ()
	{
		// With 5 gems, fewer than the 10 the first gold pack costs, no trade happens and gold
		// stays at 15400.
		Launch (DataWithPlayer (("i17", 5)));
		Do ("tap coinsBtn");
		Do ("tap PremiumMarket(Clone)/scroll/grid/item0");
		Assert.Equal ("Not Enough Gems", Label ("YesNoDialog/titleLabel"));
		Assert.Equal (15400, Gold);
	}

	[Fact]
	public void AnUnpaidGemPackGrantsNothing ()
	{
		Launch ();
		Do ("tap diamondsBtn");
		Assert.Equal ("Pile of Gems (Sale)", Label ("PremiumMarket(Clone)/scroll/grid/item0/nameLabel"));
		Assert.Equal ("$2.99", Label ("PremiumMarket(Clone)/scroll/grid/item0/priceLabel"));
		// Payment is off, which is the default and is reset in Dispose, so the store reports
		// failure and gems stay at 230.
		Do ("tap PremiumMarket(Clone)/scroll/grid/item0");
		Host.Run (1f);
		Assert.Equal ("The purchase was not completed.", Label ("CommonDialog/messageLabel"));
		Assert.Equal (230, Gems);
	}

	[Fact]
	public void APaidGemPackIsVerifiedCreditedAndANewVipTierOffersGiftsOrVip ()
	{
		Launch ();
		Do ("tap diamondsBtn");
		// Payment is turned on after the premium market opens. The next store purchase completes,
		// adds 100 gems (230 to 330) and raises the VIP tier from V1 to V2.
		AppStore.SetPaid (true);
		Do ("tap PremiumMarket(Clone)/scroll/grid/item0");
		Host.Run (1f);
		Assert.Equal (330, Gems);
		Assert.Equal ("330", Label ("PremiumMarket(Clone)/diamondsLabel"));
		Assert.Equal ("Your purchase was successful!", Label ("CommonDialog/messageLabel"));
		Assert.Equal ("V2", Label ("VipTierUpDialog(Clone)/badgeNumber"));
		// The success dialog and the tier-up dialog are both open. OK closes the first, then the
		// VIP button leaves the premium market for the VIP view.
		Do ("tap CommonDialog/okButton");
		Do ("tap VipTierUpDialog(Clone)/vipButton");
		Host.Run (1f);
		Assert.Null (Find ("VipTierUpDialog(Clone)"));
		Assert.Null (Find ("PremiumMarket(Clone)"));
		Assert.Equal ("V2", Label ("Vip(Clone)/mainView/currentTierBadgeNumber"));
	}

	[Fact]
	public void VipTabsShowTierProgressMarketAndRewards ()
	{
		Launch ();
		OpenMarket ();
		Do ("tap vipButton");
		Assert.Equal ("V1", Label ("currentTierBadgeNumber"));
		Assert.Equal ("V2", Label ("nextTierBadgeNumber"));
		Assert.Equal ("$500 / $1000", Label ("progressBarLabel"));
		Do ("tap vipMarketTab");
		// Switching tabs replaces the main view instead of stacking on it.
		Assert.Null (Find ("Vip(Clone)/mainView"));
		Assert.Equal ("Royal Blade", Label ("marketView/scroll/grid/item/name"));
		Do ("tap marketView/scroll/grid/item");
		Assert.Equal ("Royal Blade", Label ("MultiPurchaseDlg(Clone)/itemName"));
		Do ("tap MultiPurchaseDlg(Clone)/closeButton");
		Do ("tap vipDetailTab");
		Assert.Equal ("V3", Label ("verticalScrollGrid/tier3/badgeNumberLbl"));
		Do ("tap Vip(Clone)/closeButton");
		Assert.Null (Find ("Vip(Clone)"));
	}

	[Fact]
	public void ItemPackUnpaidGrantsNothingPaidShowsEachRewardAndEndsTheOffer ()
	{
		Launch ();
		Do ("tap menuBtn");
		Assert.Equal ("Battle Axe", Label ("itemRewardList1/itemNameLabel"));
		// The offer timer starts just under 24 hours, so only its leading digits are checked.
		Assert.StartsWith ("23:59:5", Label ("ItemPack(Clone)/itemPackTimerLabel"));
		Do ("tap itemPackBuyButton");
		// While unpaid, the pack stays open and gems remain at 230.
		Assert.Equal ("The purchase was not completed.", Label ("CommonDialog/messageLabel"));
		Do ("tap CommonDialog/okButton");
		Assert.Equal (230, Gems);

		AppStore.SetPaid (true);
		Do ("tap itemPackBuyButton");
		Host.Run (1f);
		Assert.Null (Find ("ItemPack(Clone)"));
		// Rewards appear one at a time, in order: gems, hero, then each item. Each must be closed
		// before the next shows.
		Assert.Equal ("100", Label ("rewardGemItemContainer/amountPlaceholder/amountLabel"));
		Do ("tap rewardGemCloseButton");
		Assert.Equal ("Flame Knight", Label ("rewardHeroItemContainer/heroNameLabel"));
		Do ("tap rewardHeroCloseButton");
		Assert.Equal ("Battle Axe", Label ("rewardItemContainer/itemNameLabel"));
		Do ("tap rewardItemCloseButton");
		Assert.Equal ("Chain Mail", Label ("rewardItemContainer/itemNameLabel"));
		Do ("tap rewardItemCloseButton");
		Assert.Equal ("Energy Potion", Label ("rewardItemContainer/itemNameLabel"));
		Do ("tap rewardItemCloseButton");
		Assert.Null (Find ("ItemPackBoughtPanel(Clone)"));
		// After the last reward the offer ends: the market icon and the HUD banner are gone, gems
		// are at 330 and 5 of item 6002 are held.
		Assert.Equal (330, Gems);
		Assert.Equal (5, Singleton<cInventory>.Instance.GetInventorytemCount (6002, 6, null));
		Assert.Null (Find ("marketMenu/itemPackIcon"));
		Assert.False (Singleton<cHUD>.Instance.hudRefs.itemPackBannerLabel.gameObject.activeSelf);
		Assert.Equal ("V2", Label ("VipTierUpDialog(Clone)/badgeNumber"));
		// Choosing the gift closes the market as well and opens the gifts view.
		Do ("tap VipTierUpDialog(Clone)/giftButton");
		Host.Run (1f);
		Assert.Null (Find ("VipTierUpDialog(Clone)"));
		Assert.Null (Find ("Market(Clone)"));
		Assert.NotNull (Find ("Gifts(Clone)"));
	}

	[Fact]
	public void DailyBonusShowsTheDaysBonusAtStartAndCloses ()
	{
		// Removing i3436 from the start answer makes the daily bonus show at launch instead of the
		// announcement.
		string data = DataWith ("gu/f", start => start.Remove ("i3436"));
		Launch (data);
		Assert.Null (Find ("AnnouncementDialog(Clone)"));
		Assert.Equal ("5", Label ("DailyBonus(Clone)/bonusCount"));
		Assert.NotNull (Find ("items0/tick"));
		Assert.NotNull (Find ("items1/gems"));
		Assert.NotNull (Find ("items2/unknown"));
		Do ("tap DailyBonus(Clone)/closeButton");
		Assert.Null (Find ("DailyBonus(Clone)"));
		// Closing the bonus must clear the UI-open flag, so the town no longer counts a view as
		// open.
		Assert.False (Singleton<cIso>.Instance.isUIOpen);
	}

	[Fact]
	public void VaultAndInventoryListWhatThePlayerHolds ()
	{
		// The vault holds 2500, while gold stays at the default 15400.
		Launch (DataWithPlayer (("i172", 2500)));
		Do ("tap moreBtn");
		Do ("tap vaultBtn");
		Assert.Equal ("2500", Label ("Vault(Clone)/vaultCoinsLabel"));
		Assert.Equal ("15400", Label ("Vault(Clone)/goldLabel"));
		Do ("tap Vault(Clone)/closeButton");
		Assert.Null (Find ("Vault(Clone)"));

		OpenMarket ();
		Do ("tap armyButton");
		// The inventory opens over the army menu, and closing it returns there.
		Do ("tap inventoryButton");
		Assert.Equal ("Iron Sword", Label ("Inventory(Clone)/scroll/grid/item0/nameLabel"));
		Assert.Equal ("x10", Label ("Inventory(Clone)/scroll/grid/item0/count"));
		Assert.Equal ("Stamina Potion", Label ("Inventory(Clone)/scroll/grid/item3/nameLabel"));
		Assert.Equal ("x2", Label ("Inventory(Clone)/scroll/grid/item3/count"));
		Do ("tap Inventory(Clone)/closeButton");
		Assert.Null (Find ("Inventory(Clone)"));
		Assert.NotNull (Find ("armyMenu"));
	}

	[Fact]
	public void SoldiersAreRecruitedForGoldAndJoinTheArmy ()
	{
		string data = CopyOfData ();
		// The answer brings the army to 15 and the gold to 15250.
		Answer (data, "dp/f", "{\"i8\":\"5005\",\"i161\":\"5005\",\"i55\":\"{{5}}\",\"i58\":\"s2101\",\"i59\":1765600000,\"i67\":15,\"i66\":{\"i22\":15250}}");
		Launch (data);
		OpenMarket ();
		Do ("tap armyButton");
		Do ("tap SoldierCell");
		Assert.Equal ("12", Label ("BuySoldiersDlg(Clone)/itemCount"));
		// At 0.2 the slider picks 3 soldiers at 50 gold each, 150. This matches the answer: 15400
		// - 150 = 15250 gold and 12 + 3 = 15 soldiers.
		Find ("BuySoldiersDlg(Clone)/slider").GetComponent<UISlider> ().value = 0.2f;
		Assert.Equal ("3", Label ("BuySoldiersDlg(Clone)/itemQuantity"));
		Assert.Equal ("150", Label ("BuySoldiersDlg(Clone)/coinsGrp/coinsCost"));
		Do ("tap BuySoldiersDlg(Clone)/buyBtn");
		Host.Run (1f);
		Assert.Null (Find ("BuySoldiersDlg(Clone)"));
		Assert.Equal (15, Singleton<cData>.Instance.PlayerData.ArmyCount);
		Assert.Equal ("15", Label ("SoldierCell/unlockedState/ownedItems/ownedCount"));
		Assert.Equal ("15", Label ("armyMenu/armyLabel"));
		Assert.Equal (15250, Gold);
	}

	[Fact]
	public void AQuestNeedingMoreSoldiersOffersTheArmyMarket ()
	{
		// With no soldiers, the first quest asks for at least one.
		Launch (DataWithPlayer (("i15", 0)));
		AttemptQuest ();
		Assert.Equal ("x 1", Label ("NeedSoldiersDlg(Clone)/requiredCountLabel"));
		Do ("tap NeedSoldiersDlg(Clone)/goToMarketButton");
		Assert.Null (Find ("NeedSoldiersDlg(Clone)"));
		Assert.Equal ("Soldiers", Label ("armyMenu/SoldierCell/name"));
	}

	[Fact]
	public void AQuestNeedingMoreAttackShowsTheRequiredScoreAndGoesToTheMarket ()
	{
		// This raises requiredAttackScore of 8001 under i767 to 500, so the quest is refused for
		// lack of attack.
		string data = DataWith ("gu/f", start => start ["i767"] ["8001"] ["requiredAttackScore"] = 500);
		Launch (data);
		AttemptQuest ();
		Assert.Equal ("You need more attack for this quest.", Label ("RequiredItemPanel(Clone)/messageTextLabel"));
		Assert.Equal ("x 500", Label ("RequiredItemPanel(Clone)/requiredAttackScoreLabel"));
		Do ("tap RequiredItemPanel(Clone)/closeButton");
		Assert.Null (Find ("RequiredItemPanel(Clone)"));
		// Closing the panel returns to the quest view, and the quest button is tapped again to
		// reach the market path.
		Assert.NotNull (Find ("questButton"));

		Do ("tap questButton");
		Do ("tap RequiredItemPanel(Clone)/goToMarketButton");
		Assert.Null (Find ("RequiredItemPanel(Clone)"));
		Assert.NotNull (Find ("Market(Clone)/marketMenu"));
	}

	[Fact]
	public void DrinkingAStaminaPotionBeforeARaidRefillsStamina ()
	{
		// The start data sets i16 to 0. The stamina refill dialog has no auto-drink toggle, unlike
		// the energy one.
		Launch (DataWithPlayer (("i16", 0)));
		Do ("tap attackBtn");
		Host.Run (3f);
		Do ("tap RaidsPrefab(Clone)/opponent/attackBtn");
		Assert.Equal ("Refill Stamina", Label ("RefillDialog(Clone)/titleLabel"));
		Assert.Null (Find ("RefillDialog(Clone)/autoDrinkToggle"));
		Do ("tap RefillDialog(Clone)/drinkButton");
		Host.Run (1f);
		Assert.Null (Find ("RefillDialog(Clone)"));
		Assert.Equal (10, Singleton<cData>.Instance.PlayerData.Stamina);
		Assert.Equal ("10/10", Singleton<cHUD>.Instance.hudRefs.stamina.text);
		Assert.Equal (1, Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount);
	}

	[Fact]
	public void ArmyInfoInBattleShowsBothArmiesTheirEquipmentAndHelp ()
	{
		// In the battle load answer this sets the attacker's name, army and equipment (10 of 6001
		// and 8 of 7001), and sets the defender's army to 40.
		string data = DataWith ("battle_v4/load_battle", battle => {
			JsonNode attacker = battle ["i3133"] ["i170"];
			attacker ["i31"] = "Aldric";
			attacker ["i15"] = 12;
			attacker ["i143"] = new JsonObject { ["6001"] = 10, ["7001"] = 8 };
			battle ["i3133"] ["i171"] ["i15"] = 40;
		});
		Launch (data);
		Do ("tap attackBtn");
		Host.Run (3f);
		Do ("tap RaidsPrefab(Clone)/opponent/attackBtn");
		Host.Run (5f);
		Do ("tap armyInfoBtn");
		Assert.Equal ("Army Info", Label ("ArmyInfoDialog(Clone)/titleLbl"));
		Assert.Equal ("Aldric", Label ("ArmyInfoDialog(Clone)/attacker/attackerName"));
		Assert.Equal ("12", Label ("attackerArmySize_value"));
		// Equipment used is the sum of the attacker's items: 10 + 8 = 18.
		Assert.Equal ("18", Label ("attackerEquipmentUsed_value"));
		Assert.Equal ("40", Label ("defenderArmySize_value"));
		Assert.Equal ("x10", Label ("attackerGrid/itemArmyInfo(Clone)/itemCount"));
		// The second grid cell's name carries (Clone) twice, so the path must match that name
		// exactly.
		Assert.Equal ("x8", Label ("attackerGrid/itemArmyInfo(Clone)(Clone)/itemCount"));
		Do ("tap attackerGrid/itemArmyInfo(Clone)");
		Assert.Equal ("Iron Sword", Label ("CrateItemInfo(Clone)/nameLabel"));
		Do ("tap CrateItemInfo(Clone)/closeButton");
		Assert.Null (Find ("CrateItemInfo(Clone)"));
		Do ("tap helpButton");
		Assert.NotNull (Find ("ArmyInfoDialog(Clone)/armyHelp"));
		Assert.Equal ("Help", Label ("armyHelp/helpTitleLbl"));
		Do ("tap helpCloseButton");
		Assert.Null (Find ("ArmyInfoDialog(Clone)/armyHelp"));
		Do ("tap ArmyInfoDialog(Clone)/closeButton");
		Assert.Null (Find ("ArmyInfoDialog(Clone)"));
		// Closing the army info must leave the battle view in place.
		Assert.NotNull (Find ("BattlePrefab(Clone)"));
	}
}
