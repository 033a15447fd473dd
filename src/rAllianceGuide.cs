using UnityEngine;

/// <summary>
/// Reference holder for the alliance guide panel opened from the help button.
/// </summary>
public class rAllianceGuide : MonoBehaviour {
	public UILabel titleLbl;
	public UILabel guideTextLbl;
	public UILabel closeBtnLbl;
}
