using UnityEngine;

/// <summary>
/// One member row on the alliance info screen; info holds the member it shows.
/// </summary>
public class rAllianceInfoMemberCell : MonoBehaviour {
	public mAllianceMemberInfo info;
	public UILabel rankLbl;
	public UILabel memberNameLbl;
	public UILabel levelLbl;
	public UILabel honorLbl;
	public UILabel scoutLbl;
	public GameObject scoutBtn;
}
