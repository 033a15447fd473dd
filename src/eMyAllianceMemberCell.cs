/*
 * Handles a member row's supply or more button; which one it is depends on the type set in the
 * inspector.
 */
using UnityEngine;

public class eMyAllianceMemberCell : MonoBehaviour {

	mAllianceMemberInfo info;
	public enum ButtonType{
		supply,
		more
	}
	public ButtonType type;


	// Use this for initialization
	void Start () {
		// The button must be a direct child of the row object that holds rMyAllianceMemberCell.
		info = gameObject.transform.parent.GetComponent<rMyAllianceMemberCell>().info ;
	}

	#region EventHandlerMethods
	public void OnClick(){
		// Supply logs an analytics event and then sends by player name; more passes the whole
		// info.
		if (type == eMyAllianceMemberCell.ButtonType.supply) {
			Singleton<cAnalytics>.Instance.LogEvent("alliances:supply:send");
			Singleton<cMyAllianceUpdated>.Instance.SendSupply(info.PlayerName) ;
		}
		else{
			Singleton<cMyAllianceUpdated>.Instance.OpenMoreOptions(info) ;
		}
	}
	#endregion
}
