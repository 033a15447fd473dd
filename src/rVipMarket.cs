/*
 * Scene references for the VIP dialog, which cVipView.Open assigns to cVip.vipMarketRefs. They
 * cover the three tab buttons and their labels, and the gold and gem header labels. They also
 * cover the main view's tier badges, progress bar and next-reward slots; the market view's grid
 * and scroll panel used by cVipMarketView; and the detail view's vertical scroll and labels.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Views/rVipMarket")]
public class rVipMarket : MonoBehaviour {
	public UIButton vipMainTab;
	public UIButton vipMarketTab;
	public UIButton vipDetailTab;

	public UILabel vipMainTabLabel;
	public UILabel vipMarketTabLabel;
	public UILabel vipDetailTabLabel;

	public UILabel coinsLabel;
	public UILabel diamondsLabel;
	public UILabel footerDescLbl;

	public GameObject nextRewardItems;
	public GameObject mainView;

	public UILabel nextTierRewardTitle;
	public UISprite nextTierBadgeImg;
	public UILabel nextTierBadgeNumber;
	public UISprite currentTierBadgeImg;
	public UILabel currentTierBadgeNumber;
	public UITexture fillBar;
	public UILabel progressBarLabel;
	public GameObject maxVipTier;
	public UILabel maxVipTierText;

	public UILabel tierProgressLbl;
	public UILabel currentTierLbl;
	public UILabel nextTierLbl;
	public rVipItem NextRewardItemRef;
	public rVipItem NextRewardGiftBoxRef;
	public rVipItem NextRewardOneTimeGift1Ref;
	public rVipItem NextRewardOneTimeGift2Ref;

	public GameObject notchHorizontal;
	public GameObject secondVerticalNotch;

	public GameObject marketView;
	public UIGrid grid;
	public UIPanel scroll;

	public GameObject detailView;
	public UIScrollView verticalScroll;
	public UIGrid verticalScrollGrid;
	public UILabel vipTierLbl;
	public UILabel amountLbl;
	public UILabel tierRewardLbl;

}
