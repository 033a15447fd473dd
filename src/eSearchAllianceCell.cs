/*
 * Search-result row handler: Start reads the alliance info from the parent row, and a click opens
 * that alliance by ID.
 */
using UnityEngine;

public class eSearchAllianceCell : MonoBehaviour {
	mAllianceInfo info ;

	public void Start(){
		info = gameObject.transform.parent.GetComponent<rSearchAllianceCell>().info ;
	}

	#region EventHandlerMethods
	public void OnClick(){
		Singleton<cSearchAllianceUpdated>.Instance.OpenAllianceInfo(info.AllianceID);
	}
	#endregion
}
