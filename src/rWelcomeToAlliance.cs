/*
 * Labels, OK button label and icon shown in the welcome dialog.
 */
using UnityEngine;

public class rWelcomeToAlliance : MonoBehaviour {
	public UILabel titleLbl;
	public UILabel allianceNameLbl;
	public UILabel descriptionTextLbl;
	public UILabel okBtnLbl;
	public UISprite allianceIcon;
}
