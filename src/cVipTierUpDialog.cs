/*
 * Shows the dialog for reaching a new VIP tier. Open instantiates the VipTierUpDialog prefab only
 * when isOpen is false and pushes it on the view stack with Close as its back handler. It then
 * fills in localized texts and the badge for the player's current tier, and spins the glow.
 * OpenGifts and OpenVip close other market views before moving on. Close pops the view and delays
 * destruction by two frames, after which isOpen and showTierUpDialog are cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class cVipTierUpDialog : Singleton<cVipTierUpDialog>
{
	private const string badgeSpriteName = "badge_";

	GameObject dialog;
	rVipTierUpDialog refs;
	bool isOpen = false;
	public bool showTierUpDialog;

	protected cVipTierUpDialog()
	{
	}

	public void Open()
	{
		// When the dialog is already open, only the texts and badge on the existing instance are
		// refreshed.
		if(!isOpen)
		{
			dialog = Instantiate(Resources.Load("VipTierUpDialog")) as GameObject;
			refs = dialog.GetComponent<rVipTierUpDialog>();

			Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
			dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
			dialog.transform.localPosition = Vector3.zero;
			dialog.transform.localScale = Vector3.one;
		}

		// Settings for the player's current tier, looked up by the tier number as a string.
		Dictionary<string, object> vipTierConfig = GenericHelper.GetDictionary(Singleton<cData>.Instance.PlayerData.VipTier.ToString(), Singleton<cData>.Instance.GameData.VipSettingsDictionary);

		isOpen = true;

		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags.Add("FMT_NUMBER", Singleton<cData>.Instance.PlayerData.VipTier.ToString());
		refs.toptext.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_REACHED_VIP_TIER", tags);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONGRATULATIONS", refs.title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_GIFTS", refs.giftBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_VIP", refs.vipBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_GIFT_DESC", refs.goToGiftsText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_VIP_DESC", refs.goToVipText);
		refs.badgeNumber.text = "V" + Singleton<cData>.Instance.PlayerData.VipTier;
		// The sprite name is "badge_" followed by a string taken from the tier settings.
		refs.badgeImage.spriteName = badgeSpriteName + GenericHelper.GetString("i3259", vipTierConfig);
		refs.badgeImage.MakePixelPerfect();
		// On the gold badge, the tier number is moved down by 5 units.
		if(refs.badgeImage.spriteName.Equals("badge_Gold")) {
			refs.badgeNumber.transform.localPosition = new Vector3(0,-5,0);
		}
		
		Singleton<cAudioUtilities>.Instance.PlaySfxDailyBonus();
		// Rotates the glow by -360 degrees around its local axis every 25 seconds at linear speed,
		// repeated 1000000 times.
		DOTween.Sequence().Insert(0f, refs.glowTransform.DORotate(new Vector3(0,0,-360), 25, RotateMode.LocalAxisAdd).SetEase(Ease.Linear)).SetLoops(1000000).Play();
	}

	public void CheckAndShowTierUpDialog()
	{
		// When no tier-up is pending and the premium market is open, that market is flagged to
		// check for the end of a sale.
		if (Singleton<cVipTierUpDialog>.Instance.showTierUpDialog) {
			Open();
		} else if (Singleton<cPremiumMarketView>.Instance.isOpen) {
			Singleton<cPremiumMarketView>.Instance.shouldCheckForSaleEnd = true;
		}
	}

	public void OpenGifts()
	{
		if(Singleton<cMarket>.Instance.isOpen) {
			Singleton<cMarket>.Instance.CloseMarketMainDialog();
		}

		if(Singleton<cPremiumMarketView>.Instance.isOpen) {
			Singleton<cPremiumMarketView>.Instance.Close();
		}

		Singleton<cHUD>.Instance.DisableHud();
		Singleton<cGifts>.Instance.OpenGiftShop();
		Close();
	}

	public void OpenVip() {
		if(Singleton<cPremiumMarketView>.Instance.isOpen) {
			Singleton<cPremiumMarketView>.Instance.Close();
		}
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.vipMarket);
		Close();
	}

	void CloseNextFrame() {
		StartCoroutine(CloseNextFrameCoroutine());
	}

	IEnumerator CloseNextFrameCoroutine()
	{
		//Wait for the end of this frame and the next frame.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		isOpen = false;
		showTierUpDialog = false;
		// isOpen is cleared before destruction, so a later Open builds a fresh instance.
		Destroy(refs.gameObject);
		GenericHelper.FreeMemory(0);
	}
	public void Close()
	{
		Singleton<cViewStack>.Instance.PopView(dialog);
		if(Singleton<cPremiumMarketView>.Instance.isOpen) {
			Singleton<cPremiumMarketView>.Instance.shouldCheckForSaleEnd = true;
		}
		CloseNextFrame();
	}
}
