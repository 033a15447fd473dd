/*
 * Widget references filled in by cVipTierUpDialog.Open: title, texts, button labels, tier badge,
 * and the glow transform it spins.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Views/rVipTierUpDialog")]
public class rVipTierUpDialog : MonoBehaviour {

	public UILabel title;
	public UILabel toptext;
	public UILabel giftBtnLabel;
	public UILabel vipBtnLabel;
	
	public UILabel goToVipText;
	public UILabel goToGiftsText;

	public UILabel badgeNumber;
	public UISprite badgeImage;

	public Transform glowTransform;
}
