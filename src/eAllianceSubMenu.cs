/*
 * Relays the member sub-menu's message, scout, kick, demote, war chief, leader and close buttons
 * one-to-one to the cAllianceSubMenu singleton. It holds no state of its own and passes no
 * arguments.
 */
using UnityEngine;

public class eAllianceSubMenu : MonoBehaviour {


	#region EventHandlerMethods
	public void MessageClicked(){
		Singleton<cAllianceSubMenu>.Instance.MessageClicked();
	}
	public void ScoutClicked(){
		Singleton<cAllianceSubMenu>.Instance.ScoutClicked();
	}
	public void KickClicked(){
		Singleton<cAllianceSubMenu>.Instance.KickClicked();
	}
	public void DemoteClicked(){
		Singleton<cAllianceSubMenu>.Instance.DemoteClicked();
	}
	public void WarCheifClicked(){
		Singleton<cAllianceSubMenu>.Instance.WarCheifClicked();
	}
	public void LeaderClicked(){
		Singleton<cAllianceSubMenu>.Instance.LeaderClicked();
	}

	public void Close()
	{
		Singleton<cAllianceSubMenu>.Instance.Close();
	}

	#endregion

}
