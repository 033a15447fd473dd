/*
 * References for the create-alliance form: the name and description inputs with their labels,
 * length hints and character count, the sigil picker, cost and gems labels, three status toggles
 * with labels, and the nested sigil selector group.
 */
using UnityEngine;

public class rCreateAlliance : MonoBehaviour {
	public UILabel allianceNameTextLbl;
	public UILabel minimumNameLengthLbl;
	public UIInput nameInput;
	public UILabel allianceDescTextLbl;
	public UILabel minimumDescLengthLbl;
	public UILabel descCountLbl;
	public UIInput descInput;
	public UILabel selectSigilLbl;
	public UISprite sigilIcon;
	public UILabel createBtnLbl;
	public UILabel creationCostLbl;
	public UILabel gemsLbl;
	public UILabel statusLbl;
	public UILabel openLbl;
	public UILabel closeLbl;
	public UILabel joinByRequestLbl;
	public UIToggle open;
	public UIToggle close;
	public UIToggle byRequest;
	public rSelectSigil selectSigilGrp;

	//manage_alliance_btn_grp
	public GameObject manageAllianceBtnsGrp;
	public UILabel renamingCostLbl;
	public UILabel saveBtnLbl;
	public UILabel leaveBtnLbl;
}
