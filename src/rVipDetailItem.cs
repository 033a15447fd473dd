/*
 * Widget references for one VIP detail row: its badge and purchase amount, and two reward slots,
 * each with an image, count, tooltip and coming-soon text.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Views/rVipDetailItem")]
public class rVipDetailItem : MonoBehaviour {
	public UISprite darkBackground;
	public UISprite badgeImage;
	public UILabel badgeNumberLbl;
	public UILabel tierPurchaseAmountLbl;

	public GameObject reward1;
	public UISprite reward1Image;
	public UILabel reward1CountLbl;
	public UIWidget reward1Tip;
	public UILabel reward1TipText;
	public UILabel reward1ComingSoonText;

	public GameObject reward2;
	public UISprite reward2Image;
	public UILabel reward2CountLbl;
	public UIWidget reward2Tip;
	public UILabel reward2TipText;
	public UILabel reward2ComingSoonText;
}
