/*
 * References for the manage-alliance screen: the title label, sigil and background, an editable
 * description with its count and length hint, the sigil picker, the disband button label, three
 * status toggles, and the nested sigil selector.
 */
using UnityEngine;

public class rManageAllianceUpdated : MonoBehaviour {

	public UILabel titleLbl;

	public UISprite titleSigilIcon;
	public UITexture titleBg;

	public UILabel allianceDescTextLbl;

	public UILabel tapToEditLbl;

	public UILabel descCountLbl;
	public UILabel minimumDescLengthLbl;
	public UIInput descInput;
	public UILabel selectSigilLbl;
	public UISprite sigilIcon;
	public UILabel disbandBtnLbl;
	public UILabel statusLbl;
	public UILabel openLbl;
	public UILabel closeLbl;
	public UILabel joinByRequestLbl;
	public UIToggle open;
	public UIToggle close;
	public UIToggle byRequest;
	public rSelectSigil selectSigilGrp;
}
