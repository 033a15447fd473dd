using UnityEngine;

/// <summary>
/// Class holding all references, NEVER define methods here.
/// The confirmation dialog; the cost group shows the gems the yes answer costs.
/// </summary>
public class rYesNoDialog : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UIButton yesButton;
	public UILabel yesLabel;
	public UIButton noButton;
	public UILabel noLabel;
	public GameObject costGroup;
	public UILabel costLabel;
}
