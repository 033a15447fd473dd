/*
 * Widgets of the refill dialog: icons for energy and stamina, a quantity slider, drink and
 * buy-more buttons, and an auto-drink toggle.
 */
using UnityEngine;

/// <summary>
/// Inspector references for the potion refill dialog.
/// </summary>
public class rRefillDialog : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel messageLabel;

	public UITexture boostImage;

	public UISprite energyIcon;

	public UISprite staminaIcon;

	public UILabel ownedCountLabel;

	public UISlider slider;

	public UILabel quantityLabel;

	public UIButton drinkButton;

	public UILabel drinkButtonLabel;

	public UILabel buyMoreButtonLabel;

	public UIToggle autoDrinkToggle;

	public UILabel autoDrinkLabel;
}
