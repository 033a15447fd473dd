using UnityEngine;

/// <summary>
/// Inspector references for the use-the-vault dialog.
/// </summary>
public class rVaultDialog : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel messageLabel;

	public UILabel costLabel;

	public UILabel goldLabel;

	public UILabel vaultLabel;

	public UILabel useVaultButtonLabel;

	public UILabel cancelButtonLabel;
}
