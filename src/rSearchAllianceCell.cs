/*
 * One search-result row: the alliance info that eSearchAllianceCell reads from its parent, plus
 * labels, sigil, highlight and drag-scroll parts.
 */
using UnityEngine;

public class rSearchAllianceCell : MonoBehaviour {

	public mAllianceInfo info;
	public UILabel rankLbl;
	public UILabel allianceNameLbl;
	public UISprite sigilIcon;
	public UISprite bgGlow;
	public GameObject selfPointer;


	public UILabel membersCountLbl;
	public UILabel leaderName;
	public UILabel MemberShipLbl;
	public UILabel InfoBtnLbl;
	public UIDragScrollView infoBtnDragScroll;
	public UIDragScrollView cellDragScroll;

}
