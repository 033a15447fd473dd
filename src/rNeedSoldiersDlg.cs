using UnityEngine;

/// <summary>
/// Inspector references for the need-more-soldiers dialog.
/// </summary>
public class rNeedSoldiersDlg : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel messageLabel;

	public UILabel requiredCountLabel;

	public UILabel goToMarketButtonLabel;
}
