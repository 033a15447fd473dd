using UnityEngine;

/// <summary>
/// Inspector references for the energy and stamina potion purchase dialog.
/// </summary>
public class rBoostPurchaseDialog : MonoBehaviour
{
	public UILabel titleLabel;

	public UITexture boostImage;

	public UISprite energyIcon;

	public UISprite staminaIcon;

	public UISlider slider;

	public UILabel quantityLabel;

	public UILabel quantityValueLabel;

	public UILabel ownedCountLabel;

	public UILabel ownedCountValueLabel;

	public UILabel gemsValueLabel;

	public UILabel buyButtonLabel;
}
