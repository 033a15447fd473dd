using UnityEngine;

/// <summary>
/// Class holding all references, NEVER define methods here.
/// The error dialog: its one button is the way on (ok, retry, reconnect or quit).
/// </summary>
public class rErrorDialog : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UILabel errorCodeLabel;
	public UIButton actionButton;
	public UILabel actionLabel;
}
