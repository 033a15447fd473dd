/*
 * Sends battle requests to the server and routes each response to the parser and the animation
 * flow. DoBattleWithPlayer loads a battle and hands its response to cBattle.Open. MySelection,
 * GetAttackerTurn and GetDefenderTurn send moves or ask for the opponent's move under the current
 * BattleUID, and their success handlers pass the i3133 part of the response to cBattleParserV2
 * before notifying cBattleAnimationWire. SubmitBattleResults ends the flow. Every request goes
 * through cServer with a success callback and an error callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class cBattleServer : Singleton<cBattleServer> {

	/// <summary>
	/// Paths get the user's UniqueId and, for moves, the BattleUID appended as slash-separated
	/// segments.
	/// </summary>
	private const string PERFORM_BATTLE_URL = "battle_v4/load_battle";
	private const string MY_MOVE = "battle_v4/my_move";
	private const string AI_MOVE = "battle_v4/ai_move";
	private const string MY_SELECTION = "battle_v4/my_selection";

	private const string PERFORM_TUTORIAL_BATTLE_URL = "battle_tutorial/perform_battle";

	private const string SUBMIT_BATTLE_URL = "battle/submit_battle";
	private const string SUBMIT_BATTLE_URL_V2 = "battle_submit/submit_battle";

	/// <summary>
	/// Set while a MySelection request is outstanding and cleared in its success handler.
	/// </summary>
	public bool getAttakerSelctionInProgress;
	/// <summary>
	/// False from the start of DoBattleWithPlayer until its success response arrives.
	/// </summary>
	public bool hasLoadBattlCompleted;

	protected cBattleServer ()
	{
	}

	public void DoBattleWithPlayer (string targetUser)
	{
		hasLoadBattlCompleted = false;
		Singleton<cBattle>.Instance.isBattleActive = true;

		// In debug mode a name typed in the dev panel replaces the target, unless the name still
		// reads "enter name" in any letter case.
		if(Singleton<cDevFunctionalityPanel>.Instance.debugMode && !Singleton<cDevFunctionalityPanel>.Instance.playerToAttackName.ToLower().Equals("enter name"))
		{
			targetUser = Singleton<cDevFunctionalityPanel>.Instance.playerToAttackName;
		}

		Singleton<SNSLoader>.Instance.Show (false);

		// The battle prefab starts loading while the request is in flight.
		StartCoroutine(Singleton<cBattleView>.Instance.LoadPrefabAsync());

		// For example, the load path is "battle_v4/load_battle/" followed by the UniqueId.
		string requestCommandString = Singleton<cTutorialNew>.Instance.IsTutorialMode() ? PERFORM_TUTORIAL_BATTLE_URL : PERFORM_BATTLE_URL;

		requestCommandString = requestCommandString + "/" + Singleton<cData>.Instance.GameData.UniqueId;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add ("player_name", targetUser);
		dictionary.Add ("uid", Singleton<cData>.Instance.GameData.UniqueId);
		Singleton<cServer>.Instance.SendPostRequest (requestCommandString, dictionary, new cServer.CallBackSuccessDelegate (this.DoBattleWithPlayerComplete), new cServer.CallBackErrorDelegate (this.DoBattleWithPlayerFailed), kServer.REQUEST_TYPE.None, true);

	}
		
	private void DoBattleWithPlayerComplete (Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide ();
		hasLoadBattlCompleted = true;
		// The battle data is nested under i3133, and any i4 user data inside it updates the player
		// record with the true flag.
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary ("i3133", responseDict);
		Singleton<cBattle>.Instance.Open (dictionary);
		Dictionary<string, object> dictionary2 = GenericHelper.GetDictionary ("i4", dictionary);
		if (dictionary2 != null) {
			Singleton<cData>.Instance.UpdateUserData (dictionary2,true);
		}
	}

	private void DoBattleWithPlayerFailed ()
	{
		Singleton<cBattle>.Instance.isBattleActive = false;
	}

	public void GetDefenderTurn ()
	{
		// The path is built as AI_MOVE/UniqueId/BattleUID and needs battleData to be set already.
		string requestCommandString = AI_MOVE + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + Singleton<cBattle>.Instance.battleData.BattleUID;
		Singleton<cServer>.Instance.SendGetRequest (requestCommandString, new cServer.CallBackSuccessDelegate (this.GetAIMoveComplete), new cServer.CallBackErrorDelegate (this.GetAIMoveFailed), kServer.REQUEST_TYPE.None, true);

	}

	private void GetAIMoveComplete (Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> battleResults = GenericHelper.GetDictionary ("i3133", responseDict);

		// The dictionary is updated before the animation wire is notified; the cached army step is
		// re-parsed only when the current step has a result available.
		cBattleParserV2.Instance.UpdateBattleStepDictionary (battleResults);
		Singleton<cBattleAnimationWire>.Instance.GetDefenderTurnResponseReceived ();

		if (Singleton<cBattleView>.Instance.CurrentStep.BattleStepResultAvailable)
		{
			cBattleParserV2.Instance.ParseCachedArmyStep();
		}
	}

	private void GetAIMoveFailed ()
	{
	}

	public void MySelection (string moveType)
	{
		// castSpell true sends "5002" as the last path segment, otherwise "5003".
		string spell = Singleton<cBattleAnimationWire>.Instance.castSpell ? "5002" : "5003";

		string requestCommandString = MY_SELECTION + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + Singleton<cBattle>.Instance.battleData.BattleUID + "/" + moveType + "/" + spell;
		getAttakerSelctionInProgress = true;
		Singleton<cServer>.Instance.SendGetRequest (requestCommandString, new cServer.CallBackSuccessDelegate (this.MySelectionComplete), new cServer.CallBackErrorDelegate (this.MySelectionFailed), kServer.REQUEST_TYPE.None, true);
	}

	private void MySelectionComplete (Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> battleResults = GenericHelper.GetDictionary ("i3133", responseDict);

		cBattleParserV2.Instance.UpdateBattleStepDictionary (battleResults);
		// Each step runs only after the new response is stored, so ParseCachedArmyStep at the end
		// reads this response.
		Singleton<cBattleStepHelper>.Instance.SetDefenderTurnAfterMySelection ();
		getAttakerSelctionInProgress = false;

		Singleton<cBattleAnimationWire>.Instance.MySelectionResponseReceived ();

		cBattleParserV2.Instance.ParseCachedArmyStep();
	}

	private void MySelectionFailed ()
	{
	}

	public void GetAttackerTurn (string moveType)
	{
		string spell = Singleton<cBattleAnimationWire>.Instance.castSpell ? "5002" : "5003";
		
		string requestCommandString = MY_MOVE + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + Singleton<cBattle>.Instance.battleData.BattleUID + "/" + moveType + "/" + spell;
		Singleton<cServer>.Instance.SendGetRequest (requestCommandString, new cServer.CallBackSuccessDelegate (this.GetAttackerTurnComplete), new cServer.CallBackErrorDelegate (this.GetAttackerTurnFailed), kServer.REQUEST_TYPE.None, true);
	}

	private void GetAttackerTurnComplete (Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> battleResults = GenericHelper.GetDictionary ("i3133", responseDict);

		cBattleParserV2.Instance.UpdateBattleStepDictionary (battleResults);
		Singleton<cBattleAnimationWire>.Instance.GetAttackerTurnComplete ();
	}

	private void GetAttackerTurnFailed ()
	{
	}


	public void SubmitBattleResults (string battleUID)
	{
		string requestCommandString = SUBMIT_BATTLE_URL_V2 + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + battleUID;
		Singleton<cServer>.Instance.SendGetRequest (requestCommandString, new cServer.CallBackSuccessDelegate (this.SubmitBattleComplete), new cServer.CallBackErrorDelegate (this.SubmitBattleFailed), kServer.REQUEST_TYPE.None, true);
	}

	private void SubmitBattleComplete (Dictionary<string, object> responseDict)
	{
		// The result is nested under i3181; the end dialog is shown, user data is updated with the
		// false flag, and the battle is marked inactive.
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary ("i3181", responseDict);
		Singleton<cBattleView>.Instance.ShowBattleEndDialogComplete();
		Dictionary<string, object> dictionary2 = GenericHelper.GetDictionary ("i4", dictionary);
		if (dictionary2 != null) {
			Singleton<cData>.Instance.UpdateUserData (dictionary2,false);
		}
		Singleton<cBattle>.Instance.isBattleActive = false;
	}

	private void SubmitBattleFailed ()
	{
		Singleton<cBattle>.Instance.isBattleActive = false;
	}
}
