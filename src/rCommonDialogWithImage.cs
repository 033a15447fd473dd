using UnityEngine;

/// <summary>
/// Class holding all references, NEVER define methods here.
/// The one-button message dialog with an image and a value beside it (e.g. energy 5/20).
/// </summary>
public class rCommonDialogWithImage : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UISprite image;
	public UILabel valueLabel;
	public UIButton okButton;
	public UILabel okLabel;
}
