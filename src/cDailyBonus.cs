/*
 * Runs the daily bonus popup. Open flags the isometric UI as open and, after half a second,
 * ShowDialog reads today's entry from the game data and passes day, type and amount to
 * cDailyBonusView. Close undoes this, restoring the HUD and clearing the flag.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cDailyBonus :  Singleton <cDailyBonus>
{
	protected cDailyBonus () {} // guarantee this will be always a singleton only - can't use the constructor!
	
	public bool CheckForDailyBonus()
	{
		// No bonus is offered while the tutorial runs or when the game data holds no bonus
		// dictionary.
		if(Singleton <cTutorialNew>.Instance.IsTutorialMode () || Singleton<cData>.Instance.GameData.DailyBonusDict == null)
			return false;
		return true;
	}
	
	public void Open()
	{
		// The flag is set before the half-second wait, so it is already on while the dialog is
		// still pending.
		Singleton <cIso>.Instance.isUIOpen = true;
		StartCoroutine (WaitAndShowDialog ());
	}
	
	public IEnumerator WaitAndShowDialog()
	{
		yield return new WaitForSeconds (0.5f);
		ShowDialog ();
	}	
	
	public void ShowDialog()
	{
		int bonusDay = GetBonusDay ();
		// The value under "i805" both names the day and serves as the key of the nested dictionary
		// holding that day's type and amount.
		var daybonusDict = GenericHelper.GetDictionary(GenericHelper.GetString("i805", Singleton <cData>.Instance.GameData.DailyBonusDict), Singleton <cData>.Instance.GameData.DailyBonusDict);
		string bonusType = GenericHelper.GetString ("i355", daybonusDict);
		string amount = GenericHelper.GetString ("i806", daybonusDict);
		Singleton <cDailyBonusView>.Instance.Open (bonusDay, bonusType, amount);
		NGUITools.SetActive (Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
	}
	
	private int GetBonusDay()
	{
		string day = GenericHelper.GetString ("i805", Singleton <cData>.Instance.GameData.DailyBonusDict);
		// Only the four listed values map to days 1 to 4; any other value counts as day 5.
		if(day == "i218")
			return 1;
		else if (day == "i219") 
			return 2;
		else if (day == "i220") 
			return 3;
		else if (day == "i221") 
			return 4;
		else 
			return 5;
	}
	
	public void Close()
	{
		// A status of "2" advances the email goal once and moves the status to "3", so later
		// closes skip this step.
		if(Singleton<cData>.Instance.PlayerData.EmailQuestStatus.Equals("2"))
		{
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_EMAIL();
			Singleton<cData>.Instance.PlayerData.EmailQuestStatus = "3";
		}
		
		Singleton<cHUD>.Instance.ShowPriorityItems ();
		Singleton <cDailyBonusView>.Instance.Close ();
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame ();
		Singleton <cIso>.Instance.isUIOpen = false;
	}
}
