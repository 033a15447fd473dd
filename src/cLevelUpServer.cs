/*
 * Sends the level-up request and applies its response. A single flag blocks overlapping requests,
 * and both callbacks clear it. On success the new thresholds and prices are stored, gains are
 * worked out as before/after differences, and cLevelUp shows the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class cLevelUpServer : Singleton<cLevelUpServer>
{
	
	// Network Constants
	private const string LEVEL_UP_URL = "lu/f/";
	
	private bool isLevelUpInProgress = false;
	
	public void LevelUp()
	{
		// Calls made while a request is pending are dropped, so two quick experience checks send
		// one request.
		if (isLevelUpInProgress)
			return;
		
		isLevelUpInProgress = true;
		
		string argString = LEVEL_UP_URL + Singleton<cData>.Instance.GameData.UniqueId;
		Singleton<cServer>.Instance.SendGetRequest(argString, LevelUpComplete, LevelUpFailed, kServer.REQUEST_TYPE.None, false);
	}
	
	public void LevelUpComplete(Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> secondDict = GenericHelper.GetDictionary("i4", responseDict);
		
		// These are snapshots taken before UpdateUserData, so the differences below are the gains.
		// For example, 40 gems before and 45 after give 5.
		int gemsBeforeLvlUp = Singleton<cData>.Instance.PlayerData.Gems;
		int spBeforeLvlUp = Singleton<cData>.Instance.PlayerData.SkillPoints;
		
		mGameData GameData = Singleton<cData>.Instance.GameData;
		GameData.ExpCurrentLevel = GenericHelper.GetInt("i32", responseDict);
		GameData.ExpToNextLevel = GenericHelper.GetInt("i33", responseDict);
		GameData.MinimumBounty = GenericHelper.GetInt("i314", responseDict);
		GameData.SoldierPrice = GenericHelper.GetInt("i199", responseDict); 
		// The old limit must be read before it is overwritten. Going from 6 to 8 gives 2 gained
		// plots.
		int oldFarmPlotLimit = GameData.FarmPlotLimit;
		int newFarmPlotLimit = GenericHelper.GetInt("i183", responseDict);
		int gainedFarmPlots = newFarmPlotLimit - oldFarmPlotLimit;
		GameData.FarmPlotLimit = newFarmPlotLimit;
		GameData.FarmPlotNextLevel = GenericHelper.GetInt("i184", responseDict);
		Singleton<cData>.Instance.UpdateUserData(secondDict, false);

		int gainedGems = Singleton<cData>.Instance.PlayerData.Gems - gemsBeforeLvlUp;
		int gainedSP = Singleton<cData>.Instance.PlayerData.SkillPoints - spBeforeLvlUp;
		Singleton<cLevelUp>.Instance.LevelUpComplete(gainedGems, gainedSP, gainedFarmPlots);
		Singleton<cGoals>.Instance.CreateFilteredActiveGoalsListToDisplay();
		Singleton<cHUD>.Instance.UpdateGoalsCountNotification();
		Singleton<cHUD>.Instance.RefreshHudLabels();
		
		
		if (!Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cLiveOpsHUD>.Instance.CheckItemPackValidity();
		}
		
		// Cleared last, so a new LevelUp can be sent.
		isLevelUpInProgress = false;
	}
	
	public void LevelUpFailed()
	{
		isLevelUpInProgress = false;
	}
}
