/*
 * Drives the game from the HUD into a battle and through the new player's tutorial, then checks
 * labels, singleton state and the requests the local server received. Battle tests launch and call
 * StartBattle, which leaves the battle waiting for the player. Tutorial tests call
 * LaunchToTheMarketHint and then OnToTheQuestHint, in that order, because the second continues
 * from the hint the first ends on. Waits use Until where there is a flag to wait for, and fixed
 * frame time through Step and TapParentOf elsewhere.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Battle and tutorial: a battle that goes on for several turns, the army info, the raid
/// list request, the battle's tutorial popups, the turn indicator and the tutorial's HUD hints.
/// </summary>
public class BattleFlowTests : GameTest
{
	static cBattleStepHelper Steps => Singleton<cBattleStepHelper>.Instance;

	/// <summary>HUD attack, the scan, the opponent's attack; frames until the battle waits for the player.</summary>
	static void StartBattle ()
	{
		Do ("tap attackBtn");
		// The wait needs both the server's raid answer and the end of the scan, so the next tap
		// reaches the opponent's card after it has been shown.
		Assert.True (Until (() => Singleton<cRaidsServer>.Instance.raidResponseReceived && !Singleton<cRaidsView>.Instance.scanningInProgress), "no opponent");
		Do ("tap opponent/attackBtn");
		// The wait also needs IsAttackInProgress to clear, not only the prefab to exist, so the
		// battle's opening has finished before a test taps a battle button.
		Assert.True (Until (() => Find ("BattlePrefab(Clone)") != null && !Singleton<cBattleView>.Instance.IsAttackInProgress), "no battle");
	}

	static bool BattleEndShown ()
	{
		// A disabled done button would still be found, so the enabled flag of its UIButton is
		// checked as well.
		GameObject done = Find ("battleEndDoneBtn");
		return done != null && done.GetComponent<UIButton> ().enabled;
	}

	[Fact]
	public void ABattleGoesOnThroughTheAisTurnAndThePlayersDefenceAndEndsOnALaterMove ()
	{
		Launch ();
		StartBattle ();
		Do ("tap armyAttackBtn");
		// The army attack takes the defender from 500 to 440 health without ending the battle, so
		// the AI moves and the mode turns to the player's defence pick.
		Assert.True (Until (() => Steps.Mode == cBattleStepHelper.TurnMode.AttackerSelection), "no AI turn");
		Assert.Equal ("440/500", Label ("defenderHealthLbl"));
		Assert.Single (server.To ("/battle_v4/ai_move"));
		Do ("tap Attacker_Frost Maiden/heroTex");
		// Tapping a hero in this mode picks the defence; the wait needs the turn back with the
		// attacker and no attack still playing.
		Assert.True (Until (() => Steps.Turn == cBattleStepHelper.CurrentTurn.Attacker && !Singleton<cBattleView>.Instance.IsAttackInProgress), "no turn back");
		Assert.Single (server.To ("/battle_v4/my_selection"));
		Assert.False (BattleEndShown ());
		Do ("tap fleeBtn");
		// After an attack, the flee button opens the after-first-attack dialog, and its second
		// close button keeps the battle going.
		Assert.NotNull (Find ("fleeDialogAfterFirstAttack"));
		Do ("tap fleeCloseBtn2");
		Do ("tap armyAttackBtn");
		Assert.True (Until (BattleEndShown), "no battle end");
		// The counter reads 2 after this second army attack, which takes the defender from 440 to
		// 0.
		Assert.Equal (2, Steps.BattleStepsCounter);
		Assert.Equal ("0/500", Label ("defenderHealthLbl"));
	}

	[Fact]
	public void ArmyInfoShowsBothArmiesSizesReputationBaseDefenceAndEquipment ()
	{
		Launch ();
		StartBattle ();
		Do ("tap armyInfoBtn");
		Assert.Equal ("12", Label ("attackerArmySize_value"));
		Assert.Equal ("12", Label ("attackerEquipmentUsed_value"));
		Assert.Equal ("+70%", Label ("attackerHappiness_Value"));
		Assert.Equal ("40", Label ("defenderArmySize_value"));
		Assert.Equal ("50", Label ("defenderEquipmentUsed_value"));
		Assert.Equal ("+50%", Label ("defenderHappiness_Value"));
		Assert.Equal ("+30", Label ("defenderDefense_Value"));
		Assert.Equal ("x6", Label ("attackerGrid/itemArmyInfo(Clone)(Clone)/itemCount"));
		Assert.Equal ("x10", Label ("defenderGrid/itemArmyInfo(Clone)(Clone)/itemCount"));
	}

	[Fact]
	public void TheRaidListRequestSendsTheStartAnswersCatalogVersion ()
	{
		Launch ();
		Do ("tap attackBtn");
		Assert.True (Until (() => Singleton<cRaidsServer>.Instance.raidResponseReceived), "no raid list");
		// Only the start of the path is fixed, so any segments after it don't matter; Single also
		// requires exactly one /gr/f request.
		Assert.StartsWith ("/gr/f/u1001/12/5003", server.To ("/gr/f").Single ().Path);
	}

	[Fact]
	public void TheTurnIndicatorPulsesTheDragonsEyes ()
	{
		Launch ();
		StartBattle ();
		UISprite eyes = Find ("BattlePrefab(Clone)/holder/dragonEyes").GetComponent<UISprite> ();
		float low = 1f, high = 0f;
		// Forty samples 0.05 s apart cover 2 s of frames. Starting low at 1 and high at 0 lets the
		// first sample set both, and the pulse must dip under 0.5 and rise over 0.9 within that
		// time.
		for (int i = 0; i < 40; i++) {
			Host.Run (0.05f);
			low = Mathf.Min (low, eyes.color.a);
			high = Mathf.Max (high, eyes.color.a);
		}
		Assert.True (low < 0.5f && high > 0.9f, low + " to " + high);
	}

	static rTutorial Tutorial => Singleton<cTutorialViewNew>.Instance.refTutorial;

	static void Step (string command, float seconds = 1f)
	{
		// Waits a fixed time instead of a condition; callers pass 2, 3 or 5 seconds where a
		// transition takes longer than the default one.
		Do (command);
		Host.Run (seconds);
	}

	/// <summary>A new player (the new player's answers in front of the default data); frames until the assistant's market hint.</summary>
	void LaunchToTheMarketHint ()
	{
		StartServer (Path.Combine (System.AppContext.BaseDirectory, "data-newplayer"), Path.Combine (System.AppContext.BaseDirectory, "data"));
		Host.MakeScene ();
		Engine.Step ();
		// The server address is set after the first engine step and before the wait below, so the
		// wait runs against the local server.
		Singleton<cData>.Instance.GameData.ServerIP = server.BaseUrl;
		Assert.True (Until (() => Find ("assistantLbl") != null, 30f), "no tutorial");
		Step ("tap tapToContinue");
		Step ("tap tapToContinue");
	}

	/// <summary>What a tap on a hint's arrow reaches: the cell it points at.</summary>
	static void TapParentOf (GameObject arrow)
	{
		// DontRequireReceiver keeps the call from failing when the parent has no OnClick handler;
		// two seconds of frames then let the hint move on.
		arrow.transform.parent.gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (2f);
	}

	/// <summary>The tutorial's camp, soldier and equipment, through the hints, until the quest hint.</summary>
	static void OnToTheQuestHint ()
	{
		Step ("tap menuBtn");
		TapParentOf (Tutorial.selectInfantryTentArrow);
		Step ("tap placeBtnUIButton", 2f);
		Step ("tap tapToContinue");
		Step ("tap SoldierCell");
		Step ("tap tapToContinue", 2f);
		TapParentOf (Tutorial.selectWeaponArrow);
		TapParentOf (Tutorial.selectArmourArrow);
		TapParentOf (Tutorial.selectMountArrow);
		Step ("tap placeBtnUIButton", 3f);
		Step ("tap tapToContinue");
	}

	[Fact]
	public void TheTutorialBattlesArmyAndHeroHintsShowOneAtATimeWithTheirLabels ()
	{
		LaunchToTheMarketHint ();
		OnToTheQuestHint ();
		Step ("tap questsBtn", 3f);
		Step ("tap questTileList0", 2f);
		Step ("tap tapToContinue");
		Step ("tap questButton", 5f);
		Step ("tap fullScreenCloseButton", 2f);
		Step ("tap tapToContinue");
		Step ("tap attackBtn", 5f);
		Assert.Equal ("Attack with your army", Label ("armyAssistantPopup/armyAssistantLbl"));
		Assert.Null (Find ("heroAssistantPopup"));

		Do ("tap armyAttackBtn");
		// Allows up to 20 s for the army attack to play out. The hero hint then opens under the
		// Flame Knight's hero texture and the army label is gone.
		Assert.True (Until (() => Find ("heroAssistantPopup") != null, 20f), "no hero hint");
		Assert.Null (Find ("armyAssistantLbl"));
		Assert.Equal ("Attack with your hero", Label ("Attacker_Flame Knight/heroTex/heroAssistantPopup/heroAssistantLbl"));
	}

	[Fact]
	public void TheTutorialsMarketQuestAndAttackHintsShowOnTheHudsButtonsAboveTheFade ()
	{
		LaunchToTheMarketHint ();
		GameObject fade = Tutorial.FadeBg;
		Assert.True (fade.activeInHierarchy);
		// The fade is moved under bottomRightItems. With depth 15 under the menu button's 16, the
		// button draws above it.
		Assert.Same (Find ("bottomRightItems").transform, fade.transform.parent);
		Assert.Equal (16, Find ("bottomRightItems/menuBtn").GetComponent<UISprite> ().depth);
		Assert.Equal (15, fade.GetComponent<UISprite> ().depth);

		OnToTheQuestHint ();
		Assert.Equal ("Go to the quests", Label ("bottomRightItems/jobPopup/selectJoblLbl"));
		Assert.Equal ("tutorialArrow", Find ("Tutorial/selectJobArrow").GetComponent<UISprite> ().spriteName);
		Assert.Equal (16, Find ("bottomRightItems/questsBtn").GetComponent<UISprite> ().depth);
		Assert.True (fade.activeInHierarchy);

		Step ("tap questsBtn", 3f);
		Step ("tap questTileList0", 2f);
		Step ("tap tapToContinue");
		Assert.Equal ("tutorialArrow", Find ("doJobArrow").GetComponent<UISprite> ().spriteName);

		Step ("tap questButton", 5f);
		Step ("tap fullScreenCloseButton", 2f);
		Step ("tap tapToContinue");
		Assert.True (Tutorial.selectAttackArrow.activeInHierarchy);
		Assert.True (fade.activeInHierarchy);
		Assert.Equal (16, Find ("attackBtn").GetComponent<UISprite> ().depth);
		Assert.Equal (15, fade.GetComponent<UISprite> ().depth);
	}
}
