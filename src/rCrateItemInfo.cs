using UnityEngine;

/// <summary>
/// Inspector references for the equipment info panel.
/// </summary>
public class rCrateItemInfo : MonoBehaviour
{
	public UILabel nameLabel;

	public UILabel descriptionLabel;

	public UITexture image;

	public UILabel attackTextLabel;

	public UILabel attackLabel;

	public UILabel defenceTextLabel;

	public UILabel defenceLabel;

	public UILabel countLabel;
}
