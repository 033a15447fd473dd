/*
 * Handles a member cell: Start reads the member info once, and a scout click passes that member's
 * player name on.
 */
using UnityEngine;

public class eAllianceInfoMemberCell : MonoBehaviour {

	mAllianceMemberInfo cellInfo ;
	// Use this for initialization
	void Start () {
		cellInfo = GetComponent<rAllianceInfoMemberCell>().info ;
	}


	#region EventHandlerMethods

	public void ScoutClicked(){
		Singleton<cAllianceInfoUpdated>.Instance.ScoutClicked(cellInfo.PlayerName);
	}
	#endregion
}
