using UnityEngine;

/// <summary>
/// Reference holder for the dialog of an opened package: who sent it, what it held, and the
/// thank-you button that sends one back.
/// </summary>
public class rGiftOpened : MonoBehaviour {
	public UILabel titleLbl;
	public UILabel senderLbl;
	public UILabel rewardLbl;
	public UILabel thankYouBtnLbl;
	public UILabel closeBtnLbl;
	public GameObject thankYouBtn;
}
