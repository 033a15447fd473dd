/*
 * Data and widgets for one member row; the info field is read by the row's eMyAllianceMemberCell
 * buttons, which look it up on their parent.
 */
using UnityEngine;

public class rMyAllianceMemberCell : MonoBehaviour {

	public mAllianceMemberInfo info;
	public UILabel rankLbl;
	public UISprite rankBadgeImg;
	public UISprite bgGlow;
	public GameObject selfPointer;
	public UILabel memberNameLbl;
	public UILabel levelLbl;
	public UILabel honorLbl;
	public UILabel supplyLbl;
	public UILabel moreLbl;

	public GameObject supplyBtnGo;
	public GameObject moreBtnGo;
	public UIButton supplyBtn;
	public UIButton moreBtn;

	public UIDragScrollView supplyBtnDragScrollView;
	public UIDragScrollView moreBtnDragScrollView;
}
