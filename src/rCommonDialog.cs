using UnityEngine;

/// <summary>
/// Class holding all references, NEVER define methods here.
/// The one-button message dialog.
/// </summary>
public class rCommonDialog : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UIButton okButton;
	public UILabel okLabel;
}
