using UnityEngine;

/// <summary>
/// Reference holder for another alliance's info screen: header, description, member list, join
/// and back buttons.
/// </summary>
public class rAllianceInfoUpdated : MonoBehaviour {
	public UISprite sigilIcon;
	public UILabel allianceNameLbl;
	public UILabel leaderTextLbl;
	public UILabel leaderNameLbl;
	public UILabel membersTextLbl;
	public UILabel membersCountLbl;
	public UILabel honorTextLbl;
	public UILabel honorCountLbl;
	public UILabel statusTextLbl;
	public UILabel statusLbl;
	public UILabel aboutLbl;
	public UILabel descriptionLbl;
	public UILabel membersHeadingLbl;
	public UILabel backBtnLbl;
	public UILabel joinBtnLbl;
	/// <summary>
	/// Shown only to a player without an alliance, for an alliance that takes members.
	/// </summary>
	public GameObject joinBtn;

	/// <summary>
	/// Member cells are laid out by this grid inside the scroll view.
	/// </summary>
	public UIScrollView scroll;
	public UIGrid grid;
}
