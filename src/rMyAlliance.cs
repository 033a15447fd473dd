/*
 * References for the player's alliance screen: the header sigil and name, the leader, member,
 * honor and status fields, the description, the player's rank with badge and supply limit, the
 * manage and announcement buttons with labels, and the scroll view and grid for member rows.
 */
using UnityEngine;

public class rMyAlliance : MonoBehaviour {

	public UISprite sigilIcon;
	public UILabel allianceNameLbl;
	public UITexture titleBg;

	public UILabel leaderTextLbl;
	public UILabel leaderNameLbl;
	public UILabel membersLbl;
	public UILabel membersCountLbl; 
	public UILabel honorCountLbl;
	public UILabel honorTextLbl;
	public UILabel statusTextLbl;
	public UILabel statusLbl;
	public UILabel descriptionLbl;
	public UILabel aboutLbl;
	public UILabel titleTextLbl; 
	public UILabel membersHeadingLbl;
	public UILabel levelTextLbl;
	public UILabel honorHeadingLbl;
	public UILabel yourTitleLbl;
	public UILabel myRankLbl;
	public UISprite rankBadge;
	public UILabel supplyLimitTextLbl;
	public UILabel supplyLimitCountLbl;
	public UISprite supplyIcon;	
	public UILabel manageBtnLbl;
	public GameObject manageBtn;
	public UILabel announcementBtnLbl;
	public GameObject announcementBtn;

	public UIScrollView scroll;
	public UIGrid grid;

}
