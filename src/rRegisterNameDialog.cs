using UnityEngine;

/// <summary>
/// Inspector references for the register and rename name dialog.
/// </summary>
public class rRegisterNameDialog : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel messageLabel;

	public UILabel nameInputField;

	public UILabel okButtonLabel;

	public GameObject costGroup;

	public UILabel costLabel;

	public GameObject closeButton;
}
