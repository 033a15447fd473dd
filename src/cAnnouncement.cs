using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is the main class for controlling the allnouncement view.
/// </summary>

public class cAnnouncement : Singleton<cAnnouncement> {
	
	public Dictionary<string , object> announcementDict;
	private bool	donotShowAgain;

	/// <summary>
	/// Checks the announcement.
	/// </summary>
	/// <returns><c>true</c>, if announcement was checked, <c>false</c> otherwise.</returns>
	public bool CheckAnnouncement(){
		// Returns false when the loading response has no announcement.
		announcementDict =  GenericHelper.GetDictionary( "i3436", Singleton<cLoading>.Instance.ecResponseDict );
		if(announcementDict != null){
			long timestampValue = Singleton<cPlayerPrefs>.Instance.AnnouncementTimestamp;
			// The stored value is the one compared against; the announcement shows again whenever
			// the server timestamp changes.
			long timestamp = long.Parse(GenericHelper.GetValue<string, object>(announcementDict , "i3433").ToString());
			// Zero means nothing was ever dismissed.
			if(timestampValue == 0 || timestampValue != timestamp )
				return true;
		}

		return false;
	}

	/// <summary>
	/// opens up the annoncement window.
	/// </summary>
	public void ShowAnnouncement(){
			Singleton<cAnnouncementView>.Instance.Open();
	}

	/// <summary>
	/// This will be called when "donotShowAgain" chechbox is checked.
	/// </summary>
	public void DonotShowAgain(){
		// Toggled on each checkbox tap, so it must stay in step with the checkbox state.
		donotShowAgain = !donotShowAgain;
	}
	
	/// <summary>
	/// closes the announcement window and set the timestamp for not showing the window next time.
	/// </summary>
	public void Close(){
		if(donotShowAgain){
			// Storing the current timestamp hides this announcement until the server sends a
			// different one.
			Singleton<cPlayerPrefs>.Instance.AnnouncementTimestamp = long.Parse(GenericHelper.GetValue<string, object>(announcementDict , "i3433").ToString());;
		}
		
		
		// Quest status 2 moves to 3 once the email goal is updated, so the update runs only once.
		if(Singleton<cData>.Instance.PlayerData.EmailQuestStatus.Equals("2")){
				Singleton<cGoalsUpdate>.Instance.Update_GOAL_EMAIL();
				Singleton<cData>.Instance.PlayerData.EmailQuestStatus = "3";
		}
		// Priority HUD items are shown before the announcement view is closed.
		Singleton<cHUD>.Instance.ShowPriorityItems();
		Singleton<cAnnouncementView>.Instance.Close();
	}
}
