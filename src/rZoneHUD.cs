/*
 * Holds UI references for the zone HUD's title, description, backgrounds and directional buttons.
 */
using UnityEngine;

public class rZoneHUD : MonoBehaviour {
	public UISprite	titleBackground;
	public UISprite	disablingBackground;
	public UISprite directionalButtonsContainer;

	public UILabel 	titleLabel;
	public UILabel	descriptionLabel;
}
