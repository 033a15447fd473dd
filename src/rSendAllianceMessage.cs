/*
 * Inputs and labels for the alliance message dialog's recipient, subject and body.
 */
using UnityEngine;

public class rSendAllianceMessage : MonoBehaviour {

	public UIInput to;
	public UIInput subject;
	public UIInput body ;
	public UILabel toTextLbl;
	public UILabel subjectTextLbl;
	public UILabel sendBtnLbl;

}
