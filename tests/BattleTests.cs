/*
 * Plays raids and battles against the local server's fixture answers, then checks labels, the
 * raids and battle singletons and the player's totals. OpenRaids taps the HUD attack and waits for
 * the scan. StartBattle builds on it to reach a battle waiting for the player, and
 * HeroAttackAndDefenderMove carries a started battle on to the player's defence pick. Wins come
 * from copies of the data in which one answer's step is edited. DataWithPlayer changes one player
 * field to reach refusals such as low reputation, no army or no stamina.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Raids and battle: the raids view and its buttons, the battle loaded, its moves and
/// end, the battle log, level up and the tutorial battle.
/// </summary>
public class BattleTests : GameTest
{
	static cRaidsView Raids {
		get { return Singleton<cRaidsView>.Instance; }
	}

	/// <summary>The opponent's card in front once a scan is over.</summary>
	static string Opponent (string label)
	{
		// The path goes through cachedEnemyGameObject, so labels are read from the card the view
		// has cached as the one in front.
		return Label ("opponent/" + Raids.cachedEnemyGameObject + "/" + label);
	}

	/// <summary>HUD attack, then frames until the scan has shown the server's opponent.</summary>
	static void OpenRaids ()
	{
		Do ("tap attackBtn");
		Assert.True (Until (() => Singleton<cRaidsServer>.Instance.raidResponseReceived && Raids.rRaidsView != null && !Raids.scanningInProgress), "no opponent");
	}

	/// <summary>Opens the raids and attacks the opponent; frames until the battle view is up.</summary>
	static void StartBattle ()
	{
		OpenRaids ();
		Do ("tap opponent/attackBtn");
		Assert.True (Until (() => Find ("BattlePrefab(Clone)") != null && !Singleton<cBattleView>.Instance.IsAttackInProgress), "no battle");
	}

	/// <summary>How many of a side's mana gems are lit.</summary>
	static int LitMana (bool mine)
	{
		rMana mana = Singleton<cBattleView>.Instance.rMana;
		// A gem counts as lit only when its sprite colour is exactly Color.white, so any tint
		// counts as unlit; mine picks the player's gems or the opponent's.
		return Array.FindAll (mine ? mana.myMana : mana.enemyMana, gem => gem.GetComponent<UISprite> ().color == Color.white).Length;
	}

	static bool BattleEndShown ()
	{
		GameObject done = Find ("battleEndDoneBtn");
		return done != null && done.GetComponent<UIButton> ().enabled;
	}

	[Fact]
	public void AttackOnTheHudAsksTheServerForOpponentsAndShowsTheFirst ()
	{
		Launch ();
		OpenRaids ();
		Assert.True (Singleton<cRaids>.Instance.isOpen);
		// While the raids are open the HUD container is gone; it comes back once they close.
		Assert.Null (Find ("HUD/hudContainer"));
		Assert.Equal ("Grimbold", Opponent ("enemyName"));
		Assert.Equal ("5", Opponent ("level"));
		Assert.Equal ("40", Opponent ("army"));
		Assert.Equal ("+12", Opponent ("hpWin"));
		Assert.Equal ("-6", Opponent ("hpLose"));
		Assert.Equal ("+30", Opponent ("xp"));
		Assert.Equal ("Grimbold", Singleton<cRaids>.Instance.playerToAttack);
		Assert.Equal ("Aldric", Label ("RaidsPrefab(Clone)/playerName"));
		Assert.Equal ("7/10", Label ("staminaLbl"));
		Assert.Equal ("12", Label ("levelLbl"));
	}

	[Fact]
	public void TabsSwitchBetweenRaidsAndWarButNotWhileScanning ()
	{
		Launch ();
		Do ("tap attackBtn");
		Do ("tap warsBtn");
		// The wars tap made during the scan is ignored, and the test waits for the scan to end
		// before tapping it again.
		Assert.Equal (cRaidsView.CurrentTab.Raids, Raids.currentTab);
		Assert.True (Until (() => !Raids.scanningInProgress));

		Do ("tap warsBtn");
		Assert.Equal (cRaidsView.CurrentTab.War, Raids.currentTab);
		Assert.Equal ("tabSelected", Find ("warsBtn").GetComponent<UIButton> ().normalSprite);
		Assert.Equal ("tabUnselected", Find ("raidsBtn").GetComponent<UIButton> ().normalSprite);
		Assert.True (Raids.rRaidsView.noWarBg.activeSelf);
		Do ("tap raidsBtn");
		Assert.Equal (cRaidsView.CurrentTab.Raids, Raids.currentTab);
		Assert.Equal ("tabSelected", Find ("raidsBtn").GetComponent<UIButton> ().normalSprite);
		Assert.False (Raids.rRaidsView.noWarBg.activeSelf);
	}

	[Fact]
	public void RaidsButtonsScanAgainOpenLeaderboardAltarAndSkillsAndCloseCloses ()
	{
		Launch ();
		OpenRaids ();
		// Captured before the new scan, so the alpha check reads the card that was in front when
		// scan was tapped.
		string shown = "opponent/" + Raids.cachedEnemyGameObject;
		Do ("tap scanBtn");
		Assert.True (Raids.scanningInProgress);
		// The shown opponent's name panel is hidden as the new scan starts.
		Assert.Equal (0f, Find (shown + "/nameInfoHolder").GetComponent<UISprite> ().alpha);
		Assert.True (Until (() => !Raids.scanningInProgress));
		Assert.Equal ("Grimbold", Opponent ("enemyName"));

		Do ("tap honourBtn");
		Assert.True (Until (() => Find ("LeaderboardPanel(Clone)") != null));
		Assert.False (Raids.isRaidsViewEnable);
		// A championship reward panel may open over the leaderboard. It is closed only when
		// present, so the test holds either way.
		if (Find ("ChampionshipRewardPanel/closeButton") != null) {
			Do ("tap ChampionshipRewardPanel/closeButton");
		}
		Do ("tap LeaderboardPanel(Clone)/closeButton");
		Assert.Null (Find ("LeaderboardPanel(Clone)"));
		Assert.True (Raids.isRaidsViewEnable);

		Do ("tap leaderTextureFrame");
		Assert.NotNull (Find ("AltarMainPanel(Clone)"));
		// The altar and the skills are closed with the escape key rather than a button.
		Do ("key escape");
		Assert.Null (Find ("AltarMainPanel(Clone)"));

		Do ("tap skillsButton");
		Assert.True (Singleton<cStats>.Instance.isOpen);
		Do ("key escape");

		Do ("tap closebtn");
		Assert.False (Singleton<cRaids>.Instance.isOpen);
		Assert.Null (Find ("RaidsPrefab(Clone)"));
		Assert.NotNull (Find ("HUD/hudContainer"));
	}

	[Fact]
	public void LowReputationShowsTheLowReputationDialogInsteadOfTheRaids ()
	{
		// 30% of the cap 600 is 180.
		Launch (DataWithPlayer (("i26", 179)));
		// At 179, one under the 180 limit, the tap opens the dialog and the raids never open.
		Do ("tap attackBtn");
		Assert.Equal ("Sorry", Label ("CommonDialog/titleLabel"));
		Assert.Equal ("Your reputation is too low to raid. Wait for it to recover.", Label ("CommonDialog/messageLabel"));
		Assert.Null (Find ("RaidsPrefab(Clone)"));
		Assert.False (Singleton<cRaids>.Instance.isOpen);
		Do ("tap CommonDialog/okButton");
		Assert.Null (Find ("CommonDialog/okButton"));
	}

	[Fact]
	public void NoArmyRefusesTheRaidsAndOkOpensTheSoldiersMarket ()
	{
		// With this player field at 0, the attack tap is refused with the army dialog, and its ok
		// button opens the market.
		Launch (DataWithPlayer (("i15", 0)));
		Do ("tap attackBtn");
		Assert.Equal ("You need an army to battle.", Label ("CommonDialog/messageLabel"));
		Assert.Null (Find ("RaidsPrefab(Clone)"));
		Do ("tap CommonDialog/okButton");
		Assert.True (Singleton<cMarket>.Instance.isOpen);
	}

	[Fact]
	public void AttackLoadsTheBattleAndShowsBothArmiesWithHeroesAndMana ()
	{
		Launch ();
		StartBattle ();
		// The load answer gives three heroes a side, the defender's leader, the mana each side
		// starts with and a 250 coin win stake.
		mBattle battle = Singleton<cBattle>.Instance.battleData;
		Assert.Equal ("battle-1", battle.BattleUID);
		Assert.Equal (3, battle.AttackerPlayer.HeroDic.Count);
		Assert.Equal (3, battle.DefenderPlayer.HeroDic.Count);
		Assert.Equal ("Shadow Mage", battle.DefenderPlayer.LeaderSlot.BattleHero.GetHeroName ());
		Assert.Equal (3, battle.AttackerPlayer.Mana);
		Assert.Equal (4, battle.DefenderPlayer.Mana);
		Assert.Equal (250, battle.BattleStake.Battle_Win_Coins);

		Assert.Equal ("Aldric", Label ("attackerNameLbl"));
		Assert.Equal ("Grimbold", Label ("defenderNameLbl"));
		Assert.Equal ("500/500", Label ("attackerHealthLbl"));
		Assert.Equal ("500/500", Label ("defenderHealthLbl"));
		// Both turn counters start full: three army attacks and two hero attacks.
		Assert.Equal ("Army Attacks: 3/3", Label ("myArmyTurn"));
		Assert.Equal ("Hero Attacks: 2/2", Label ("myHeroTurn"));
		Assert.Equal ("30", Label ("Attacker_Frost Maiden/attack"));
		Assert.Equal ("4", Label ("Defender_Shadow Mage/manaCostLbl"));
		Assert.NotNull (Find ("Defender_Stone Guard"));
		Assert.NotNull (Find ("Defender_Flame Knight"));
		Assert.NotNull (Find ("Attacker_Flame Knight"));
		Assert.NotNull (Find ("Attacker_Stone Guard"));
		// The lit gems match the loaded mana: 3 for the player and 4 for the opponent.
		Assert.Equal (3, LitMana (true));
		Assert.Equal (4, LitMana (false));
		Assert.False (Raids.isRaidsViewEnable);
	}

	/// <summary>A copy of the data whose step (the army step i2031 or the move i3128) of this answer wins the battle: the defender's health goes to 0.</summary>
	static string DataWhereTheStepWins (string command, string step)
	{
		// Each call edits its own copy of the data, so the change exists only in the launch it is
		// given to. The command and step passed in decide whether the army attack or the hero's
		// move wins.
		return DataWith (command, a => {
			a ["i3133"] [step] ["i3080"] = "5002";
			a ["i3133"] [step] ["i3155"] = "5002";
			a ["i3133"] [step] ["i3105"] = 500;
			a ["i3133"] [step] ["i3103"] = 0;
		});
	}

	[Fact]
	public void ArmyAttackSendsTheMoveAndAWinningStepEndsTheBattleWithItsRewards ()
	{
		Launch (DataWhereTheStepWins ("battle_v4/load_battle", "i2031"));
		StartBattle ();
		Do ("tap armyAttackBtn");
		// One step ends it here: the attacker drops from 500 to 440 and the defender to 0.
		Assert.True (Until (BattleEndShown), "no battle end");
		Assert.Equal (1, Singleton<cBattleStepHelper>.Instance.BattleStepsCounter);
		Assert.Equal ("440/500", Label ("attackerHealthLbl"));
		Assert.Equal ("0/500", Label ("defenderHealthLbl"));
		Assert.Equal ("250", Label ("battleEndCoinsLbl"));
		Assert.Equal ("900", Label ("battleEndXpLbl"));
		Assert.Equal ("+12", Label ("battleEndHonorPointsLbl"));
		Assert.True (Find ("battleEndDialogParent(Clone)").GetComponent<rBattleEnd> ().battleEndWonDialog.activeSelf);
		Assert.Equal (15650, Player.Gold);
		Assert.Equal (1262, Player.HonourPts);
		// Stamina goes from the 7 shown on the raids view to 6.
		Assert.Equal (6, Player.Stamina);
	}

	[Fact]
	public void HeroAttackSendsTheHerosSlotAndPlaysTheAnswersStep ()
	{
		Launch (DataWhereTheStepWins ("battle_v4/my_move", "i3128"));
		StartBattle ();
		Do ("tap Attacker_Flame Knight/heroTex");
		Assert.True (Until (BattleEndShown), "no battle end");
		// The Flame Knight's tap sends slot 1. The edited my_move step then ends the battle and
		// leaves the attacker at 500.
		Assert.Equal (1, Singleton<cBattleStepHelper>.Instance.CurrentStep.AttackerSlot);
		Assert.Equal ("500/500", Label ("attackerHealthLbl"));
		Assert.Equal ("0/500", Label ("defenderHealthLbl"));
	}

	[Fact]
	public void ASpellSpendsTheHerosManaAndAGradeOneHeroCannotCast ()
	{
		Launch (DataWhereTheStepWins ("battle_v4/my_move", "i3128"));
		StartBattle ();
		Do ("tap Attacker_Flame Knight/skillHolder/skillButtonBg");
		// A second of frames gives the Flame Knight's skill tap time to start a step; none is
		// counted and no spell is cast.
		Host.Run (1f);
		Assert.Equal (0, Singleton<cBattleStepHelper>.Instance.BattleStepsCounter);
		Assert.False (Singleton<cBattleAnimationWire>.Instance.castSpell);

		Do ("tap Attacker_Frost Maiden/skillHolder/skillButtonBg");
		Assert.True (Until (BattleEndShown), "no battle end");
		Assert.Equal (2, Singleton<cBattleStepHelper>.Instance.CurrentStep.AttackerSlot);
		// The Frost Maiden casts from slot 2, and all three of the player's lit gems go out.
		Assert.Equal (0, LitMana (true));
	}

	/// <summary>The leader attacks; frames until the defender has moved and the player picks a defence.</summary>
	static void HeroAttackAndDefenderMove ()
	{
		Do ("tap Attacker_Flame Knight/heroTex");
		Assert.True (Until (() => Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerSelection), "no defender move");
	}

	[Fact]
	public void AStepThatDoesNotEndGoesToTheDefenderAndThePlayersDefence ()
	{
		// The player's defence wins the battle: the defender's health (i3102 in a defender's step) goes to 0.
		Launch (DataWith ("battle_v4/my_selection", a => {
			a ["i3133"] ["i3128"] ["i3080"] = "5002";
			a ["i3133"] ["i3128"] ["i3102"] = 0;
		}));
		StartBattle ();
		HeroAttackAndDefenderMove ();
		// The hero attack and the defender's move leave the defender at 380, and one of the two
		// hero attacks is used.
		Assert.Equal ("380/500", Label ("defenderHealthLbl"));
		Assert.Equal ("Hero Attacks: 1/2", Singleton<cBattleView>.Instance.rBattle.myHeroTurn.text);
		// The defend tag marks the Frost Maiden as a hero the player can pick for the defence.
		Assert.NotNull (Find ("Attacker_Frost Maiden/defendTag"));
		Do ("tap Attacker_Frost Maiden/heroTex");
		Assert.True (Until (BattleEndShown), "no battle end");
		Assert.Equal ("0/500", Label ("defenderHealthLbl"));
		Assert.True (Find ("battleEndDialogParent(Clone)").GetComponent<rBattleEnd> ().battleEndWonDialog.activeSelf);
	}

	[Fact]
	public void FleeAsksFirstCloseStaysAndContinueLeavesBackToTheRaids ()
	{
		Launch ();
		StartBattle ();
		Do ("tap fleeBtn");
		// Before any attack the flee button opens the first dialog; its close button keeps the
		// battle open.
		Assert.NotNull (Find ("fleeDialogBeforeFirstAttack"));
		Assert.Equal ("Do you want to flee?", Label ("fleeDialogBeforeFirstAttack_Text"));
		Do ("tap fleeCloseBtn");
		Assert.Null (Find ("fleeDialogBeforeFirstAttack"));
		Assert.True (Singleton<cBattle>.Instance.isOpen);

		Do ("tap fleeBtn");
		Do ("tap fleeContinueBtn");
		// A second of frames lets the battle close; no end dialog is shown and the raids view
		// comes back.
		Host.Run (1f);
		Assert.False (Singleton<cBattle>.Instance.isOpen);
		Assert.Null (Find ("BattlePrefab(Clone)"));
		Assert.True (Raids.isRaidsViewEnable);
		Assert.NotNull (Find ("RaidsPrefab(Clone)"));
	}

	[Fact]
	public void FleeingAfterTheFirstAttackCostsTheFleeHonourAndLoses ()
	{
		Launch ();
		StartBattle ();
		HeroAttackAndDefenderMove ();
		Do ("tap fleeBtn");
		// After an attack, the flee dialog states an honour loss of 8. The loss dialog then shows
		// it as -8, with no coins.
		Assert.Equal ("8", Label ("fleeDialogAfterFirstAttack/fleeDialogAfterFirstAttack_HPLose_Text"));
		Do ("tap fleeContinueBtn2");
		Assert.True (Until (BattleEndShown), "no battle end");
		Assert.Null (Find ("fleeDialogAfterFirstAttack"));
		Assert.True (Find ("battleEndDialogParent(Clone)").GetComponent<rBattleEnd> ().battleEndLossDialog.activeSelf);
		Assert.Equal ("-8", Label ("battleEndHonorPointsLbl"));
		Assert.Equal ("0", Label ("battleEndCoinsLbl"));
	}

	[Fact]
	public void DoneReturnsToTheRaidsWithTheStampAndTheLevelUpShowsItsRewards ()
	{
		Launch (DataWhereTheStepWins ("battle_v4/load_battle", "i2031"));
		StartBattle ();
		Do ("tap armyAttackBtn");
		Assert.True (Until (BattleEndShown), "no battle end");
		Do ("tap battleEndDoneBtn");
		Assert.Null (Find ("BattlePrefab(Clone)"));
		Assert.True (Raids.isRaidsViewEnable);
		// The level up is waited for after the return to the raids view; the won stamp shows and
		// the opponent's attack button is disabled.
		Assert.True (Until (() => Find ("LevelUp(Clone)") != null), "no level up");
		Assert.True (Raids.rRaidsView.lostStamp.activeSelf);
		Assert.Equal ("You won the battle!", Label ("lostStampLbl"));
		Assert.False (Raids.rRaidsView.attackBtn.isEnabled);

		// The level goes from 12 to 13. The 15650 coins after the win show on the HUD and on the
		// player's card once the raids close.
		Assert.Equal (13, Player.Level);
		Assert.Equal ("13", Label ("LevelUp(Clone)/lblLevelCount"));
		Assert.Equal ("+5", Label ("LevelUp(Clone)/lblGemCount"));
		Assert.Equal ("Farm Plot", Label ("UnlockedItem(Clone)/itemName"));
		Do ("tap LevelUp(Clone)/closeBtn");
		Host.Run (1f);
		Assert.Null (Find ("LevelUp(Clone)"));
		Assert.Equal ("15650", Label ("coinsLbl"));
		Do ("tap closebtn");
		Assert.Equal ("13", Label ("level"));
		Assert.Equal ("15650", Label ("coins"));
	}

	[Fact]
	public void SpendSkillsOnTheLevelUpOpensTheSkills ()
	{
		// With this player field at 6300, the level up opens on the HUD attack tap, before any
		// battle.
		Launch (DataWithPlayer (("i34", 6300)));
		Do ("tap attackBtn");
		Assert.True (Until (() => Find ("LevelUp(Clone)") != null), "no level up");
		Do ("tap spendBtn");
		Assert.Null (Find ("LevelUp(Clone)"));
		Assert.False (Singleton<cRaids>.Instance.isOpen);
		// Spending skills closes the level up, leaves the raids closed and opens the skills.
		Assert.True (Singleton<cStats>.Instance.isOpen);
	}

	[Fact]
	public void BattleLogOpensWithItsTitleAndCloses ()
	{
		Launch ();
		StartBattle ();
		Do ("tap battleLogBtn");
		Assert.NotNull (Find ("battleLogView"));
		Assert.Equal ("Battle Log", Label ("battleLogView/titleLabel"));
		Assert.Equal ("The battle begins.", Label ("battleLogView/introLabel"));
		Do ("tap closeBattleLogBtn");
		Assert.Null (Find ("battleLogView"));
	}

	[Fact]
	public void NoStaminaOffersStaminaInsteadOfTheBattle ()
	{
		// With this player field at 0, the opponent's attack opens the refill dialog and no battle
		// starts.
		Launch (DataWithPlayer (("i16", 0)));
		OpenRaids ();
		Do ("tap opponent/attackBtn");
		Host.Run (1f);
		Assert.False (Singleton<cBattle>.Instance.isBattleActive);
		Assert.Null (Find ("BattlePrefab(Clone)"));
		Assert.Equal ("Refill Stamina", Label ("RefillDialog(Clone)/titleLabel"));
	}

	[Fact]
	public void AFailedLoadAnswerShowsAnErrorAndNoBattle ()
	{
		string data = CopyOfData ();
		// The load answer is replaced with a failing one before launch. Two seconds after the
		// attack tap an ErrorDialog is up and the battle never opened.
		Answer (data, "battle_v4/load_battle", "{\"i8\":\"5003\",\"s2\":\"E-500\"}");
		Launch (data);
		OpenRaids ();
		Do ("tap opponent/attackBtn");
		Host.Run (2f);
		Assert.False (Singleton<cBattle>.Instance.isOpen);
		Assert.Null (Find ("BattlePrefab(Clone)"));
		Assert.NotNull (Find ("ErrorDialog"));
	}
}
