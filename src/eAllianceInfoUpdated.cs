/*
 * Relays the alliance info screen's back and join buttons to the cAllianceInfoUpdated singleton.
 */
using UnityEngine;

public class eAllianceInfoUpdated : MonoBehaviour {

	#region EventHandlerMethods
	public void Back()
	{
		Singleton<cAllianceInfoUpdated>.Instance.Close();
	}
	public void Join()
	{
		Singleton<cAllianceInfoUpdated>.Instance.JoinAlliance();
	}
	#endregion

}
