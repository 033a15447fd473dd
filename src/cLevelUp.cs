/*
 * Decides when a level-up may be requested, builds the data the level-up dialog shows, and closes
 * that dialog. CheckForLevelUp asks cLevelUpServer to level up. The server callback calls
 * LevelUpComplete, which fills viewData and opens cLevelUpView, or hands off to the tutorial.
 * Closing runs through a coroutine into CloseLevelUpDialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cLevelUp : Singleton<cLevelUp>
{
	private mLevelUpViewData viewData;
	
	private void OnLevelUpCompleted()
	{
	}
	
	public void CheckForLevelUp()
	{
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			return;
		
		// Both conditions must hold, so at MaxLevelCap experience alone never sends a request.
		if (Singleton<cData>.Instance.PlayerData.Experience >= Singleton<cData>.Instance.GameData.ExpToNextLevel
			&& Singleton<cData>.Instance.PlayerData.Level < Singleton<cData>.Instance.GameData.MaxLevelCap)
		{
			Singleton<cLevelUpServer>.Instance.LevelUp();
		}
	}
	
	public void CheckForLevelUpInTutorial()
	{
		Singleton<cLevelUpServer>.Instance.LevelUp();
	}
	
	public void LevelUpComplete(int gainedGems, int gainedSkillPoints, int gainedFarmPlots)
	{
		// This runs after cLevelUpServer has called UpdateUserData, so the unlock filter compares
		// against the level as stored after the response.
		viewData = new mLevelUpViewData();
		viewData.playerLevel 	= Singleton<cData>.Instance.PlayerData.Level;
		viewData.gemsCount 		= gainedGems;
		viewData.skillPointsCount = gainedSkillPoints;
		viewData.unlockedItems 	= new List<mIsoObjectExt>();
		
		mGameData GameData = Singleton<cData>.Instance.GameData;
		// The plot is added before the category scans, so it comes first in the unlocked list.
		if (gainedFarmPlots > 0)
		{
			AddFarmPlot(GameData.RealEstateItems);
		}
		
		AddUnlockedItems(GameData.WeaponItems);
		AddUnlockedItems(GameData.ArmorItems);
		AddUnlockedItems(GameData.VehicleItems);
		AddUnlockedItems(GameData.RealEstateItems);
		AddUnlockedItems(GameData.DefenseItems);
		AddUnlockedItems(GameData.DecorItems);
		AddUnlockedItems(GameData.GroundsItems);
		AddUnlockedItems(GameData.CropItems);
		
		Singleton<cRefillDialogView>.Instance.CheckIfOpenThenClose();
		Singleton<cBoostPurchaseDialog>.Instance.CheckIfOpenThenClose();
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
		
		if (!Singleton<cTutorialNew>.Instance.IsTutorialMode())
			Singleton<cLevelUpView>.Instance.Open(viewData);
		else
		{
			Singleton<SNSLoader>.Instance.Hide();
			Singleton<cTutorialNew>.Instance.CongradualationLeveledUp();
		}
			
		OnLevelUpCompleted();
	}
	
	private void AddUnlockedItems(Dictionary<string, object> categoryItems)
	{
		foreach(KeyValuePair<string, object> pair in categoryItems)
		{
			mIsoObjectExt itemData = (mIsoObjectExt) pair.Value;	
			// Only items unlocking exactly at this level count. At level 12, a visible non-VIP
			// item with UnlockLevel 12 is listed, but one with 11 is not.
			if (itemData.UnlockLevel == viewData.playerLevel && itemData.IsVip == false && itemData.IsVisible != 0)
			{
				viewData.unlockedItems.Add(itemData);
			}
		}
	}
	
	private void AddFarmPlot(Dictionary<string, object> realEstateItems)
	{
		foreach(KeyValuePair<string, object> pair in realEstateItems)
		{
			mIsoObjectExt itemData = (mIsoObjectExt) pair.Value;	
			// Stops at the first item with ItemType 19, so one entry at most is added however many
			// plots were gained.
			if (itemData.ItemType == 19)
			{
				viewData.unlockedItems.Add(itemData);
				break; // collect the first farm plot found
			}
		}
	}
	
	public void Close()
	{
		CloseNextFrame();
	}
	
	private void CloseNextFrame()
	{
		StartCoroutine(CloseNextFrameCoroutine());
	}
	
	private IEnumerator CloseNextFrameCoroutine()
	{
		// The close runs at the end of the following frame rather than during the tap's frame.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		CloseLevelUpDialog();
	}
	
	public void CloseLevelUpDialog()
	{
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			               {Singleton<cTutorialNew>.Instance.LevelUpClosed();}
		
		// This re-enables what LevelUpComplete disabled with false. The spend-skills button
		// reaches this directly, without the delay.
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		Singleton<cLevelUpView>.Instance.Close();
		viewData = null;
		GenericHelper.FreeMemory(0.0f);
	}
}
