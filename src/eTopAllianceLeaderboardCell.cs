/*
 * Info button in a top-alliance cell: opens alliance info for the cell's stored ID.
 */
using UnityEngine;

public class eTopAllianceLeaderboardCell : MonoBehaviour {
	
	public void InfoButtonTapped()
	{
		rTopAllianceLeaderboardCell refs = this.gameObject.GetComponent<rTopAllianceLeaderboardCell>();
		Singleton<cLeaderboard>.Instance.OpenAllianceInfo(refs.allianceID);
	}
}
