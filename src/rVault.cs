using UnityEngine;

/// <summary>
/// Inspector references for the vault view.
/// </summary>
public class rVault : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel descriptionLabel;

	public UILabel vaultCoinsLabel;

	public UILabel goldLabel;
}
