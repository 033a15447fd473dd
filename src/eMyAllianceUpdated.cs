/*
 * Forwards the leave, announce and help buttons on the player's alliance screen to the
 * cMyAllianceUpdated singleton.
 */
using UnityEngine;

public class eMyAllianceUpdated : MonoBehaviour {
	#region EventHandlerMethods
	public void Leave()
	{
		Singleton<cMyAllianceUpdated>.Instance.LeaveAllianceClicked();
	}
	public void Announce(){
		Singleton<cMyAllianceUpdated>.Instance.AnnounceClicked();
	}
	public void Help(){
		Singleton<cMyAllianceUpdated>.Instance.HelpClicked();
	}
	#endregion
}
