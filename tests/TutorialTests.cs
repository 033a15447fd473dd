/*
 * Leads a new player through the whole tutorial by tapping each step and checking the assistant's
 * lines, the highlighted arrows and cTutorialNew's current step. It then checks that a completed
 * flag in player prefs skips the tutorial.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial for a new player: the new player's own answers (data-newplayer) in front
/// of the default data.
/// </summary>
public class TutorialTests : GameTest
{
	static string NewPlayerData => Path.Combine (System.AppContext.BaseDirectory, "data-newplayer");
	static string DefaultData => Path.Combine (System.AppContext.BaseDirectory, "data");

	/// <summary>
	/// Starts the game by hand, like a launch: server, scene, one step, then ServerIP. It then runs
	/// up to 60 half-second slices, 30 seconds of game time, until the tutorial view's assistant is
	/// active.
	/// </summary>
	void LaunchIntoTutorial ()
	{
		StartServer (NewPlayerData, DefaultData);
		Host.MakeScene ();
		Engine.Step ();
		Singleton<cData>.Instance.GameData.ServerIP = server.BaseUrl;
		for (int i = 0; i < 60 && !(Singleton<cTutorialViewNew>.Instance.refTutorial != null && Singleton<cTutorialViewNew>.Instance.refTutorial.assistant.activeInHierarchy); i++) {
			Host.Run (0.5f);
		}
		Assert.Equal ("Welcome, commander! I am your assistant. Our lands are in danger and you are the one to lead us.", Label ("assistantLbl"));
	}

	static cTutorialNew Tutorial => Singleton<cTutorialNew>.Instance;
	static rTutorial Refs => Singleton<cTutorialViewNew>.Instance.refTutorial;

	/// <summary>
	/// The click goes to the arrow's parent object, the control the arrow marks.
	/// DontRequireReceiver keeps a parent without OnClick from raising an error.
	/// </summary>
	static void TapParentOf (GameObject arrow)
	{
		arrow.transform.parent.gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (1f);
	}

	/// <summary>
	/// Runs one command and then the given game seconds, 1 by default, so the next check sees its
	/// result.
	/// </summary>
	static void Step (string command, float seconds = 1f)
	{
		Do (command);
		Host.Run (seconds);
	}

	[Fact]
	public void ANewPlayerIsLedThroughTheTutorialUntilItIsKeptDone ()
	{
		LaunchIntoTutorial ();
		Assert.Equal ("Welcome, commander! I am your assistant. Our lands are in danger and you are the one to lead us.", Label ("assistantLbl"));
		Step ("tap tapToContinue");
		Assert.Equal ("The enemy is near! First we need a camp for our army.", Label ("assistantLbl"));
		Step ("tap tapToContinue");
		Assert.True (Refs.selectMarketArrow.activeInHierarchy);
		Assert.Equal ("Visit the market", Label ("marketLbl"));

		Step ("tap menuBtn");
		Assert.True (Refs.selectInfantryTentArrow.activeInHierarchy);
		// The tent is picked through its arrow, and placing it on the map moves the tutorial on to
		// buying a soldier.
		TapParentOf (Refs.selectInfantryTentArrow);
		Assert.True (Refs.selectPlaceOnISOArrow.activeInHierarchy);
		Step ("tap placeBtnUIButton", 2f);
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.PurchaseSoldier, Tutorial.tutorialStep);
		Assert.False (Refs.selectPlaceOnISOArrow.activeInHierarchy);

		Step ("tap tapToContinue");
		Assert.True (Refs.selectSoldierArrow.activeInHierarchy);
		Step ("tap SoldierCell");
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.PurchaseWeapon, Tutorial.tutorialStep);
		Step ("tap tapToContinue", 2f);
		// Weapon, armour and mount are each bought through their own arrow, and each purchase
		// advances the step by one.
		TapParentOf (Refs.selectWeaponArrow);
		Host.Run (1f);
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.PurchaseArmour, Tutorial.tutorialStep);
		TapParentOf (Refs.selectArmourArrow);
		Host.Run (1f);
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.PurchaseMount, Tutorial.tutorialStep);
		TapParentOf (Refs.selectMountArrow);
		Host.Run (1f);
		Step ("tap placeBtnUIButton", 3f);
		Assert.Equal ("Our soldier is fully equipped! Now let us go on a quest.", Label ("assistantLbl"));

		Step ("tap tapToContinue");
		Step ("tap questsBtn", 3f);
		Step ("tap questTileList0", 2f);
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.DoQuest, Tutorial.tutorialStep);
		Step ("tap tapToContinue");
		Step ("tap questButton", 5f);
		Assert.True (Refs.closeHeroDialogPopup.activeInHierarchy);
		Step ("tap fullScreenCloseButton", 2f);
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.DoBattle, Tutorial.tutorialStep);

		Step ("tap tapToContinue");
		Assert.True (Refs.selectAttackArrow.activeInHierarchy);
		Step ("tap attackBtn", 5f);
		// The attack opens the scripted tutorial battle, recognised by its battle UID.
		Assert.Equal ("tutorial-1", Singleton<cBattle>.Instance.battleData.BattleUID);
		Assert.Equal ("Attack with your army", Label ("armyAssistantLbl"));
		Step ("tap armyAttackBtn", 10f);
		Step ("tap Attacker_Flame Knight/heroTex", 8f);
		Assert.Equal (cTutorialNew.TUTORIAL_STEP.LevelUp, Tutorial.tutorialStep);
		// Closing the battle's end screen must leave the player at level 2.
		Step ("tap battleEndDoneBtn", 4f);
		Assert.Equal ("Congratulations, you levelled up!", Label ("assistantLbl"));
		Assert.Equal (2, Singleton<cData>.Instance.PlayerData.Level);

		Step ("tap tapToContinue");
		Assert.NotNull (Find ("RegisterNameDialog(Clone)/nameInputField"));
		// Entering a name ends the tutorial. The completed flag must be set both on cPlayerPrefs
		// and in PlayerPrefs, and loading must be reported complete.
		Step ("type nameInputField Brave", 2f);
		Assert.Equal ("Well done, Brave! You will find me in the goals whenever you need me.", Label ("assistantLbl"));
		Assert.True (Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted);
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_TUTORIAL_COMPLETED", 0));
		Assert.Equal (kLoading.LOADING_PHASE.LoadingCompleted, Singleton<cLoading>.Instance.loadingPhase);

		// The last tap must remove the tutorial from its view and leave tutorial mode.
		Step ("tap tapToContinue", 2f);
		Assert.Null (Singleton<cTutorialViewNew>.Instance.tutorial);
		Assert.False (Tutorial.IsTutorialMode ());
	}

	[Fact]
	public void APlayerWhoHasDoneItStartsWithoutIt ()
	{
		// The completed flag is set before the server starts and the game launches. The new
		// player's data still loads, as the level label of 1 shows, but without the tutorial.
		PlayerPrefs.SetInt ("IS_TUTORIAL_COMPLETED", 1);
		StartServer (NewPlayerData, DefaultData);
		Launch ();
		Assert.False (Singleton<cTutorialNew>.Instance.IsTutorialMode ());
		Assert.Null (Find ("Tutorial"));
		Assert.Equal ("1", Label ("level"));
	}
}
