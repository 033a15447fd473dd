/*
 * Exercises the altar of heroes: opening it from the HUD and from the market, summon and free
 * summon, champion assignment, enhancing with feeders, evolving with a twin, and the hero and
 * champion views. Selector cards are not reached by path. TapHero and TapFeeder find the card that
 * holds a given instance id, send it OnClick, and run half a second of frames. PickHeroToEnhance
 * and PickHeroToEvolve chain the tab, selector and feeder taps in the order the panels need.
 * Server refusals are staged by writing an answer into a copied data folder before OpenAltar
 * launches.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Heroes: the altar of heroes and its tabs, summon and free summon, assigning a
/// champion, enhance, evolve, and the hero views.
/// </summary>
public class HeroesTests : GameTest
{
	/// <summary>Taps the card of the open hero selector that shows this hero.</summary>
	static void TapHero (string instanceId)
	{
		// FindObjectsOfType sees only active cards, so a selector must be open; cards without a
		// hero are skipped before the id is compared.
		rHeroSelectorScreenCard card = UnityEngine.Object.FindObjectsOfType<rHeroSelectorScreenCard> ()
			.FirstOrDefault (c => c.hero != null && c.hero.HeroInstanceID == instanceId);
		Assert.True (card != null, "no card for " + instanceId);
		// DontRequireReceiver makes the call a no-op when no component has OnClick; the half
		// second after it lets the resulting view change run.
		card.gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (0.5f);
	}

	/// <summary>The heroes on the open feeder selector's cards.</summary>
	static string[] Feeders ()
	{
		// A feeder card can hold a group of identical heroes, so ids are flattened out of every
		// card and sorted, which makes the comparison independent of card order.
		return UnityEngine.Object.FindObjectsOfType<rFeederSelectorScreenCard> ()
			.SelectMany (c => c.feeders).Select (h => h.HeroInstanceID).OrderBy (id => id).ToArray ();
	}

	static void TapFeeder (string instanceId)
	{
		rFeederSelectorScreenCard card = UnityEngine.Object.FindObjectsOfType<rFeederSelectorScreenCard> ()
			.FirstOrDefault (c => c.feeders.Any (h => h.HeroInstanceID == instanceId));
		Assert.True (card != null, "no feeder card for " + instanceId);
		card.gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (0.5f);
	}

	/// <summary>Launches and opens the altar from the HUD's summon icon.</summary>
	void OpenAltar (string data = null)
	{
		// Uses Launch, not LaunchTown, and enters through the HUD's summon icon; the following
		// second lets the panel come up before the first tap.
		Launch (data);
		Do ("tap summonTier");
		Host.Run (1f);
	}

	/// <summary>
	/// The hero must be picked before the feeder button is tapped, and done carries the chosen
	/// feeders back to the enhance panel.
	/// </summary>
	void PickHeroToEnhance (string hero, params string[] feeders)
	{
		Do ("tap enhanceButton");
		Do ("tap EnhancePanel(Clone)/heroButton");
		TapHero (hero);
		Do ("tap feederButton");
		foreach (string feeder in feeders) {
			TapFeeder (feeder);
		}
		Do ("tap doneButton");
	}

	void PickHeroToEvolve (string hero, string feeder)
	{
		Do ("tap evolveButton");
		Do ("tap EvolvePanel(Clone)/heroButton");
		TapHero (hero);
		// The evolve feeder is chosen on a hero selector card, so it goes through TapHero, not
		// TapFeeder.
		Do ("tap EvolvePanel(Clone)/feederButton");
		TapHero (feeder);
	}

	[Fact]
	public void TheAltarOpensOnTheTabAskedAndItsButtonsSwitchJobs ()
	{
		OpenAltar ();
		// Entering from the HUD lands on the summon tab and hides the HUD container until the
		// altar closes.
		Assert.Equal (cAltarMainPanel.CurrentTab.Summon, Singleton<cAltarMainPanel>.Instance.Tab);
		Assert.False (UnityEngine.Object.FindObjectOfType<rHUD> ().hudContainer.activeSelf);

		Do ("tap assignButton");
		Assert.Equal ("Stone Guard", Label ("ChampionsPanel(Clone)/championCardList2/championNameLabel"));
		Do ("tap enhanceButton");
		// Each tab button removes the previous tab's panel before showing its own.
		Assert.Null (Find ("ChampionsPanel(Clone)"));
		Assert.NotNull (Find ("EnhancePanel(Clone)"));
		Do ("tap evolveButton");
		Assert.Null (Find ("EnhancePanel(Clone)"));
		Assert.NotNull (Find ("EvolvePanel(Clone)"));
		Do ("tap summonButton");
		Assert.Null (Find ("EvolvePanel(Clone)"));
		Assert.Equal (cAltarMainPanel.CurrentTab.Summon, Singleton<cAltarMainPanel>.Instance.Tab);
		Do ("tap viewHeroesButton");
		Assert.NotNull (Find ("ViewYourHeroesDialog(Clone)"));
		Do ("tap ViewYourHeroesDialog(Clone)/closeButton");
		Host.Run (1f);
		Assert.Null (Find ("ViewYourHeroesDialog(Clone)"));

		// Closing the altar also removes the last tab's panel and gives the HUD back.
		Do ("tap AltarMainPanel(Clone)/headerContainer/closeButton");
		Host.Run (1f);
		Assert.Null (Find ("AltarMainPanel(Clone)"));
		Assert.Null (Find ("EvolvePanel(Clone)"));
		Assert.False (Singleton<cAltarMainPanel>.Instance.IsOpen);
		Assert.True (UnityEngine.Object.FindObjectOfType<rHUD> ().hudContainer.activeSelf);
	}

	[Fact]
	public void TheMarketsAltarButtonOpensTheChampionsAndClosingGivesTheMarketBack ()
	{
		Launch ();
		Do ("tap menuBtn");
		Do ("tap ItemPack(Clone)/closeButton");
		Do ("tap altarButton");
		Host.Run (1f);
		// Entered from the market, the altar opens on the assign tab, and closing it leaves the
		// market's blocker active.
		Assert.Equal (cAltarMainPanel.CurrentTab.Assign, Singleton<cAltarMainPanel>.Instance.Tab);
		Assert.Equal ("Flame Knight", Label ("ChampionsPanel(Clone)/championCardList0/championNameLabel"));
		Do ("tap AltarMainPanel(Clone)/headerContainer/closeButton");
		Host.Run (1f);
		Assert.Null (Find ("AltarMainPanel(Clone)"));
		Assert.True (Singleton<cMarket>.Instance.marketRef.blocker.activeSelf);
	}

	[Fact]
	public void SummonAsksTheServerAndShowsTheNewHero ()
	{
		OpenAltar ();
		int heroes = Player.HeroDictionary.Count;
		Do ("tap summonButton");
		// Two seconds cover the server round trip. The new hero arrives as h21, and gems drop from
		// 230 to 180, a cost of 50.
		Host.Run (2f);
		Assert.Equal ("Stone Guard", Label ("HeroDetailViewPanel(Clone)/heroNameLabel"));
		Assert.Equal (heroes + 1, Player.HeroDictionary.Count);
		Assert.Equal ("1004", Player.HeroDictionary ["h21"].HeroID.ToString ());
		Assert.Equal (180, Player.Gems);

		Do ("tap HeroDetailViewPanel(Clone)/closeButton");
		Host.Run (2f);
		Assert.Null (Find ("HeroDetailViewPanel(Clone)"));
		Assert.NotNull (Find ("AltarMainPanel(Clone)"));
	}

	[Fact]
	public void FreeSummonOpensTheChestAndStartsItsTimer ()
	{
		OpenAltar ();
		Assert.True (Find ("freeSummon/animatedChest").activeInHierarchy);
		Do ("tap animatedChest");
		Host.Run (3f);
		Assert.Equal ("Shadow Mage", Label ("HeroDetailViewPanel(Clone)/heroNameLabel"));
		Assert.True (Player.HeroDictionary.ContainsKey ("h20"));
		Assert.False (Singleton<cSummon>.Instance.CheckForFreeSummon ());
		Assert.NotNull (Find ("freeSummon/greyChest"));
		// The timer restarts at 24 hours; the pattern also accepts 23:59:xx in case a second has
		// passed.
		Assert.Matches ("^(24:00:00|23:59:..)$", Label ("freeSummon/timerHolder/timer"));

		int heroes = Player.HeroDictionary.Count;
		Do ("tap HeroDetailViewPanel(Clone)/closeButton");
		Host.Run (2f);
		// A second tap on the chest while its timer runs must add no hero.
		Do ("tap animatedChest");
		Host.Run (2f);
		Assert.Equal (heroes, Player.HeroDictionary.Count);
	}

	[Fact]
	public void WithoutATierTheHudShowsTheFreeSummonAndTheAltarOffersNoSummon ()
	{
		// Sets i3442 under i3438 to 0. The HUD then has no summon tier icon and shows the free
		// chest, which opens the altar on the assign tab.
		string data = DataWith ("gu/f", start => start ["i3438"] ["i3442"] = 0);
		Launch (data);
		Assert.Null (Find ("summonTier"));
		Assert.Equal ("Free", Label ("freeSummon/freeSummonChestLbl"));
		Do ("tap freeSummon");
		Host.Run (1f);
		Assert.Equal (cAltarMainPanel.CurrentTab.Assign, Singleton<cAltarMainPanel>.Instance.Tab);
		// The first tap switches to the summon tab; the second tries to summon and only gets the
		// no-offer message.
		Do ("tap summonButton");
		Do ("tap summonButton");
		Assert.Equal ("No summon is on offer right now.", Label ("CommonDialog/messageLabel"));
		Do ("tap CommonDialog/okButton");
		Do ("tap animatedChest");
		Host.Run (3f);
		Assert.True (Player.HeroDictionary.ContainsKey ("h20"));
		Do ("tap HeroDetailViewPanel(Clone)/closeButton");
		Do ("tap AltarMainPanel(Clone)/headerContainer/closeButton");
		Host.Run (1f);
		// Once the free summon is used, the HUD's free chest is gone.
		Assert.Null (Find ("freeSummon"));
	}

	[Fact]
	public void SummonWithoutEnoughGemsAsksForGemsAndSendsNothing ()
	{
		string data = DataWithPlayer (("i17", 20));
		// Stages a refusing summon answer. Had the request been sent, an error dialog with an
		// action button would appear, so its absence shows the gem check stopped the summon before
		// sending.
		Answer (data, "altar_of_heroes/summon", "{\"i8\": \"5003\", \"s2\": \"E-500\"}");
		OpenAltar (data);
		int heroes = Player.HeroDictionary.Count;
		Do ("tap summonButton");
		Host.Run (1f);
		Assert.Equal ("Not Enough Gems", Label ("YesNoDialog/titleLabel"));
		Assert.Null (Find ("ErrorDialog/actionButton"));
		Assert.Equal (heroes, Player.HeroDictionary.Count);
		Assert.Equal (20, Player.Gems);
	}

	[Fact]
	public void ASummonTheServerRefusesAddsNoHero ()
	{
		string data = CopyOfData ();
		// This test uses the same refusal but keeps the default 230 gems, so the request is sent;
		// the error dialog appears and neither heroes nor gems change.
		Answer (data, "altar_of_heroes/summon", "{\"i8\": \"5003\", \"s2\": \"E-500\"}");
		OpenAltar (data);
		int heroes = Player.HeroDictionary.Count;
		Do ("tap summonButton");
		Host.Run (2f);
		Assert.NotNull (Find ("ErrorDialog/actionButton"));
		Assert.Null (Find ("HeroDetailViewPanel(Clone)"));
		Assert.Equal (heroes, Player.HeroDictionary.Count);
		Assert.Equal (230, Player.Gems);
	}

	[Fact]
	public void AssigningAHeroToASlotShowsItThere ()
	{
		OpenAltar ();
		Do ("tap assignButton");
		Do ("tap championCardList2");
		// The selector offers one card for each hero the player owns.
		Assert.Equal (Player.HeroDictionary.Count, UnityEngine.Object.FindObjectsOfType<rHeroSelectorScreenCard> ().Length);
		TapHero ("h3");
		Host.Run (5f);
		Assert.Null (Find ("HeroSelectorScreen(Clone)"));
		Assert.Equal ("Shadow Mage", Label ("ChampionsPanel(Clone)/championCardList2/championNameLabel"));
		// Slot 2 is the RightHand; h3 becomes a champion there, and h5, which held the slot, stops
		// being one.
		Assert.Equal ("h3", Player.RightHand.HeroInstanceID);
		Assert.True (Player.HeroDictionary ["h3"].IsChampion);
		Assert.False (Player.HeroDictionary ["h5"].IsChampion);
	}

	[Fact]
	public void AssigningAChampionToAnotherSlotSwapsTheTwo ()
	{
		string data = CopyOfData ();
		// Both parts of the staged answer list h5, h2 and h1 under the same three keys. Moving h1,
		// the slot 0 hero, into slot 2 therefore swaps it with h5.
		Answer (data, "altar_of_heroes/assign_champion", "{\"i8\": \"5005\", \"i2007\": {\"i2005\": \"h5\", \"i2001\": \"h2\", \"i2002\": \"h1\"}, \"i3384\": {\"i2005\": \"h1\", \"i2001\": \"h2\", \"i2002\": \"h5\"}}");
		OpenAltar (data);
		Do ("tap assignButton");
		Do ("tap championCardList2");
		TapHero ("h1");
		Host.Run (5f);
		Assert.Equal ("Stone Guard", Label ("ChampionsPanel(Clone)/championCardList0/championNameLabel"));
		Assert.Equal ("Flame Knight", Label ("ChampionsPanel(Clone)/championCardList2/championNameLabel"));
		Assert.Equal ("h5", Player.Leader.HeroInstanceID);
		Assert.Equal ("h1", Player.RightHand.HeroInstanceID);
	}

	[Fact]
	public void EnhancingWithAFeederShowsTheCostAndTheResult ()
	{
		OpenAltar ();
		PickHeroToEnhance ("h3", "h6");
		Assert.Equal ("Shadow Mage", Label ("EnhancePanel(Clone)/heroNameLabel"));
		// With h6 as the only feeder the cost is 120. After the enhance, gold falls from 15400 to
		// 15280 and h6 is consumed.
		Assert.Equal ("120", Label ("EnhancePanel(Clone)/enhanceCostValueLabel"));

		Do ("tap EnhancePanel(Clone)/enhanceButton");
		Host.Run (8f);
		Assert.Equal ("Lvl 1 > 2", Label ("EnhancementResultPanel(Clone)/levelLabel"));
		Assert.Equal ("45 > 49", Label ("EnhancementResultPanel(Clone)/attackLabel"));
		Assert.Equal (2, Player.HeroDictionary ["h3"].Level);
		Assert.False (Player.HeroDictionary.ContainsKey ("h6"));
		Assert.Equal (15280, Player.Gold);

		Do ("tap EnhancementResultPanel(Clone)/closeButton");
		Host.Run (2f);
		Assert.Null (Find ("EnhancementResultPanel(Clone)"));
		// The panel is cleared after the result closes, so its hero name label is empty.
		Assert.True (string.IsNullOrEmpty (Label ("EnhancePanel(Clone)/heroNameLabel")));
	}

	[Fact]
	public void PickingAnotherHeroToEnhanceDropsTheFeedersPickedBefore ()
	{
		OpenAltar ();
		PickHeroToEnhance ("h3", "h6");
		Do ("tap EnhancePanel(Clone)/heroButton");
		TapHero ("h4");
		// Picking h4 after h3 clears the feeders chosen before, so the count reads 0.
		Assert.Equal ("Cards: 0", Label ("EnhancePanel(Clone)/cardCountLabel"));
	}

	[Fact]
	public void FeedersLeaveOutChampionsTheHeroItselfAndHigherRaritiesAndTheCostFollowsLevelAndCount ()
	{
		// Sets h6's f131 to 3; with h6 picked, only h4 and h7 are offered as feeders.
		OpenAltar (DataWith ("gu/f", start => start ["i2008"] ["h6"] ["f131"] = 3));
		Do ("tap enhanceButton");
		Do ("tap EnhancePanel(Clone)/heroButton");
		TapHero ("h6");
		Do ("tap feederButton");
		Assert.Equal (new[] { "h4", "h7" }, Feeders ());

		TapFeeder ("h4");
		TapFeeder ("h7");
		Do ("tap doneButton");
		// Two feeders cost 220. Resetting and then closing the selector without done still drops
		// them, so the cost returns to the 100 shown with none.
		Assert.Equal ("220", Label ("EnhancePanel(Clone)/enhanceCostValueLabel"));
		Do ("tap feederButton");
		Do ("tap resetButton");
		Do ("tap FeederSelectorScreen(Clone)/closeButton");
		Assert.Equal ("100", Label ("EnhancePanel(Clone)/enhanceCostValueLabel"));
	}

	[Fact]
	public void EnhancingOrEvolvingWithTooLittleGoldAsksForCoins ()
	{
		// 100 gold with an empty vault is below both the 120 enhance cost and the 820 evolve cost.
		// Each attempt shows the not-enough-gold dialog and consumes no feeder.
		string data = DataWithPlayer (("i22", 100), ("i172", 0));
		OpenAltar (data);
		PickHeroToEnhance ("h3", "h6");
		Do ("tap EnhancePanel(Clone)/enhanceButton");
		Host.Run (1f);
		Assert.Equal ("Not Enough Gold", Label ("YesNoDialog/titleLabel"));
		Do ("tap YesNoDialog/noButton");
		Assert.True (Player.HeroDictionary.ContainsKey ("h6"));

		PickHeroToEvolve ("h6", "h7");
		Do ("tap EvolvePanel(Clone)/evolveButton");
		Assert.Equal ("Not Enough Gold", Label ("YesNoDialog/titleLabel"));
		Assert.True (Player.HeroDictionary.ContainsKey ("h7"));
	}

	[Fact]
	public void EnhancingBeyondThePocketGoldOffersTheVault ()
	{
		// With 100 gold and 500 in the vault, the 120 cost is offered from the vault; the message
		// includes the shortfall of 120 − 100 = 20.
		string data = DataWithPlayer (("i22", 100), ("i172", 500));
		OpenAltar (data);
		PickHeroToEnhance ("h3", "h6");
		Do ("tap EnhancePanel(Clone)/enhanceButton");
		Assert.Equal ("120", Label ("VaultDialog(Clone)/costLabel"));
		Assert.Contains ("20", Label ("VaultDialog(Clone)/messageLabel"));
		Do ("tap VaultDialog(Clone)/useVaultButton");
		Host.Run (8f);
		Assert.Equal ("Lvl 1 > 2", Label ("EnhancementResultPanel(Clone)/levelLabel"));
	}

	[Fact]
	public void AnEnhanceTheServerSaysCostTooMuchResetsThePanel ()
	{
		string data = CopyOfData ();
		// The staged answer refuses the enhance. The game shows the gold message and changes no
		// hero, and after OK it resets the panel so that a new hero can be picked.
		Answer (data, "hero_enhancement/enhance", "{\"i8\": \"5005\", \"i161\": \"5002\"}");
		OpenAltar (data);
		PickHeroToEnhance ("h3", "h6");
		Do ("tap EnhancePanel(Clone)/enhanceButton");
		Host.Run (8f);
		Assert.Equal ("You do not have enough gold.", Label ("CommonDialog/messageLabel"));
		Assert.Null (Find ("EnhancementResultPanel(Clone)"));
		Assert.True (Player.HeroDictionary.ContainsKey ("h6"));
		Assert.Equal (1, Player.HeroDictionary ["h3"].Level);
		Do ("tap CommonDialog/okButton");
		Assert.Null (Singleton<cEnhancePanel>.Instance.PreEnhancementHero);
		Assert.True (Find ("EnhancePanel(Clone)/heroButton").GetComponent<UIButton> ().isEnabled);
	}

	[Fact]
	public void EvolvingWithATwinShowsTheCostAndTheEvolvedHero ()
	{
		OpenAltar ();
		PickHeroToEvolve ("h6", "h7");
		// Evolving h6 with its twin h7 costs 820, so gold goes from 15400 to 14580.
		Assert.Equal ("820", Label ("EvolvePanel(Clone)/evolutionCostValueLabel"));

		Do ("tap EvolvePanel(Clone)/evolveButton");
		Host.Run (10f);
		Assert.Equal ("Frost Maiden+", Label ("EnhancementResultPanel(Clone)/heroNameLabel"));
		Assert.True (Find ("EnhancementResultPanel(Clone)/evolutionStarList1").activeSelf);
		Assert.Equal (2, Player.HeroDictionary ["h6"].Evolution);
		Assert.False (Player.HeroDictionary.ContainsKey ("h7"));
		Assert.Equal (14580, Player.Gold);

		Do ("tap EnhancementResultPanel(Clone)/closeButton");
		Assert.Null (Find ("EnhancementResultPanel(Clone)"));
		Assert.Null (Singleton<cEvolvePanel>.Instance.PreEvolutionHero);
		// After the result closes, no hero is pre-selected and the cost label reads 0 again.
		Assert.Equal ("0", Label ("EvolvePanel(Clone)/evolutionCostValueLabel"));
	}

	[Fact]
	public void OnlyHeroesWithATwinEvolveAndAChampionTwinIsNoFeeder ()
	{
		OpenAltar ();
		Do ("tap evolveButton");
		// The feeder button stays disabled until a hero is picked.
		Assert.False (Find ("EvolvePanel(Clone)/feederButton").GetComponent<UIButton> ().isEnabled);
		Do ("tap EvolvePanel(Clone)/heroButton");
		Assert.Equal (new[] { "h1", "h2", "h4", "h6", "h7" }, UnityEngine.Object.FindObjectsOfType<rHeroSelectorScreenCard> ()
			.Where (c => c.hero != null).Select (c => c.hero.HeroInstanceID).OrderBy (id => id).ToArray ());
		TapHero ("h4");
		Do ("tap EvolvePanel(Clone)/feederButton");
		// With h4 picked, the feeder screen shows no hero cards, so the evolve button stays
		// disabled.
		Assert.Equal ("No feeders available", Label ("EvolutionFeederSelectorScreen(Clone)/noRarityHeroesLabel"));
		Assert.DoesNotContain (UnityEngine.Object.FindObjectsOfType<rHeroSelectorScreenCard> (), c => c.hero != null);
		Do ("tap EvolutionFeederSelectorScreen(Clone)/closeButton");
		Assert.Null (Find ("EvolutionFeederSelectorScreen(Clone)"));
		Assert.False (Find ("EvolvePanel(Clone)/evolveButton").GetComponent<UIButton> ().isEnabled);
	}

	[Fact]
	public void TheEvolutionFeederPlaceholderFollowsTheLastFeederCard ()
	{
		// Copies h7 as h8 with a different f134, so h6 gets two feeder cards.
		OpenAltar (DataWith ("gu/f", start => {
			start ["i2008"] ["h8"] = start ["i2008"] ["h7"].DeepClone ();
			start ["i2008"] ["h8"] ["f134"] = 20;
		}));
		Do ("tap evolveButton");
		Do ("tap EvolvePanel(Clone)/heroButton");
		TapHero ("h6");
		Do ("tap EvolvePanel(Clone)/feederButton");
		float[] cards = UnityEngine.Object.FindObjectsOfType<rHeroSelectorScreenCard> ().Where (c => c.hero != null)
			.Select (c => c.transform.localPosition.y).OrderByDescending (y => y).ToArray ();
		// The two cards sit 85 apart, at 260 and 175, and the placeholder follows the last one at
		// 175 − 85 = 90.
		Assert.Equal (new[] { 260f, 175f }, cards);
		Assert.Equal (90f, Find ("EvolutionFeederSelectorScreen(Clone)/scrollView/DefaultSelectorScreenCard(Clone)").transform.localPosition.y);
	}

	[Fact]
	public void AnEvolveTheServerRefusesKeepsBothHeroes ()
	{
		string data = CopyOfData ();
		Answer (data, "hero_evolution/evolve", "{\"i8\": \"5003\", \"s2\": \"E-500\"}");
		OpenAltar (data);
		PickHeroToEvolve ("h6", "h7");
		Do ("tap EvolvePanel(Clone)/evolveButton");
		Host.Run (8f);
		Assert.NotNull (Find ("ErrorDialog/actionButton"));
		Assert.Null (Find ("EnhancementResultPanel(Clone)"));
		// The refused evolve leaves h7, h6's evolution of 1 and the 15400 gold unchanged.
		Assert.True (Player.HeroDictionary.ContainsKey ("h7"));
		Assert.Equal (1, Player.HeroDictionary ["h6"].Evolution);
		Assert.Equal (15400, Player.Gold);
	}

	[Fact]
	public void MyHeroesListsTheHeroesByRarityAndATapShowsTheirDetails ()
	{
		OpenAltar ();
		Do ("tap viewHeroesButton");
		Transform list = Find ("ViewYourHeroesDialog(Clone)/scrollView").transform;
		// Walks the list's direct children in order, writing rarity headers in brackets and hero
		// cells as ids; all other children are skipped.
		string shown = string.Join (" ", Enumerable.Range (0, list.childCount).Select (i => list.GetChild (i))
			.Select (t => t.GetComponent<rRarityNameCell> () != null ? "[" + t.GetComponent<rRarityNameCell> ().rarityName.text + "]"
				: t.GetComponent<rViewHeroesHeroCell> () != null ? t.GetComponent<rViewHeroesHeroCell> ().hero.HeroInstanceID : null)
			.Where (text => text != null));
		Assert.Equal ("[rare] h3 [uncommon] h6 h2 h7 [common] h5 h1 h4", shown);
		// Seven distinct positions for seven cells means no two hero cells overlap.
		Assert.Equal (7, UnityEngine.Object.FindObjectsOfType<rViewHeroesHeroCell> ().Select (c => c.transform.localPosition).Distinct ().Count ());
		Assert.DoesNotContain (Enumerable.Range (0, list.childCount), i => list.GetChild (i).name == "DefaultSelectorScreenCard(Clone)");
		rViewHeroesHeroCell cell = UnityEngine.Object.FindObjectsOfType<rViewHeroesHeroCell> ().First (c => c.hero.HeroInstanceID == "h3");
		cell.gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (2f);
		Assert.Equal ("Shadow Mage", Label ("HeroDetailViewPanel(Clone)/heroNameLabel"));
		Do ("tap HeroDetailViewPanel(Clone)/closeButton");
		Host.Run (2f);
		Assert.Null (Find ("HeroDetailViewPanel(Clone)"));
		Assert.NotNull (Find ("ViewYourHeroesDialog(Clone)"));
	}

	[Fact]
	public void ViewChampionsShowsTheThreeSlotsAndTheirDetails ()
	{
		Launch ();
		// The champion view is reached through the more menu and the armory.
		Do ("tap moreBtn");
		Do ("tap armoryBtn");
		Host.Run (1f);
		Do ("tap viewChampionsButton");
		Host.Run (1f);
		Assert.Equal ("Flame Knight", Label ("ViewChampionsDialog(Clone)/championCardList0/championNameLabel"));
		Assert.Equal ("Frost Maiden", Label ("ViewChampionsDialog(Clone)/championCardList1/championNameLabel"));
		Assert.Equal ("Stone Guard", Label ("ViewChampionsDialog(Clone)/championCardList2/championNameLabel"));
		Do ("tap ViewChampionsDialog(Clone)/championCardList0");
		Host.Run (2f);
		Assert.Equal ("Paladin Leader", Label ("HeroDetailViewPanel(Clone)/championTypeLabel"));
	}

	[Fact]
	public void AGroupOfIdenticalFeedersIsPickedWithTheSlider ()
	{
		string data = DataWith ("gu/f", start => {
			// Two clones of h4 make three identical feeders that share one card.
			start ["i2008"] ["h8"] = start ["i2008"] ["h4"].DeepClone ();
			start ["i2008"] ["h9"] = start ["i2008"] ["h4"].DeepClone ();
		});
		OpenAltar (data);
		Do ("tap enhanceButton");
		Do ("tap EnhancePanel(Clone)/heroButton");
		TapHero ("h3");
		Do ("tap feederButton");
		TapFeeder ("h4");
		Assert.NotNull (Find ("HeroSelectorSliderPanel(Clone)"));
		// Setting the slider to 0.5 and confirming selects 2 of the 3; the cost then reads 140.
		Find ("HeroSelectorSliderPanel(Clone)/slider").GetComponent<UISlider> ().value = 0.5f;
		Do ("tap HeroSelectorSliderPanel(Clone)/okButton");
		Assert.Equal (2, Singleton<cFeederSelectorScreen>.Instance.TotalSelectedCount);
		Do ("tap doneButton");
		Assert.Equal ("140", Label ("EnhancePanel(Clone)/enhanceCostValueLabel"));
	}
}
