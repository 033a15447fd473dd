/*
 * Fills the main VIP tab from the player's tier and total spending and from the tier settings that
 * cVip holds, using the shared rVipMarket references. Open marks the main tab as current, shows
 * the view and sets its labels. With no next tier it shows a full bar and stops; otherwise it
 * draws progress between the two tiers' dollar thresholds and lists the next tier's rewards. Close
 * only hides the view, so each Open sets every label again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main tab of the VIP dialog: the player's tier, the spending still needed for the next tier
/// and what the next tier gives.
/// </summary>
public class cVipMain : Singleton<cVipMain>
{
	protected cVipMain()
	{
	}

	public void Open()
	{
		rVipMarket refs = Singleton<cVip>.Instance.vipMarketRefs;
		// Setting currentTab before SelectTab highlights the main tab even when Open is called
		// without going through cVip.OpenVipMainView.
		Singleton<cVip>.Instance.currentTab = cVip.CurrentTab.vipMain;
		Singleton<cVip>.Instance.SelectTab();
		NGUITools.SetActive(refs.mainView, true);

		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP", refs.vipMainTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_MARKET", refs.vipMarketTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_REWARDS", refs.vipDetailTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_FOOTER_DESC", refs.footerDescLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CURRENT_TIER", refs.currentTierLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NEXT_TIER", refs.nextTierLbl);

		int tier = Singleton<cData>.Instance.PlayerData.VipTier;
		int spending = Singleton<cData>.Instance.PlayerData.TotalSpending;
		refs.currentTierBadgeNumber.text = "V" + tier;
		// Tier 0 has no tier settings, so it gets a fixed badge sprite instead.
		refs.currentTierBadgeImg.spriteName = tier > 0 ? Singleton<cVip>.Instance.GetBadgeSpriteName(tier) : "badge_None";

		Dictionary<string, object> nextTierConfig = Singleton<cVip>.Instance.GetTierConfig(tier + 1);
		// GetTierConfig gives null past the last tier, so a missing next tier means the player is
		// at the top.
		bool isMaxTier = nextTierConfig == null;
		NGUITools.SetActive(refs.maxVipTier, isMaxTier);
		NGUITools.SetActive(refs.nextRewardItems, !isMaxTier);
		NGUITools.SetActive(refs.nextTierBadgeImg.gameObject, !isMaxTier);

		if (isMaxTier)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_MAX_VIP_TIER", refs.maxVipTierText);
			// At the top tier the bar is full and shows total spending alone.
			refs.fillBar.fillAmount = 1f;
			refs.progressBarLabel.text = "$" + spending;
			refs.tierProgressLbl.text = string.Empty;
			return;
		}

		// Progress runs from the current tier's threshold to the next one's.
		int currentThreshold = tier > 0 ? GenericHelper.GetInt(kServer.GSI_VIP_DOLLAR_THRESHOLD, Singleton<cVip>.Instance.GetTierConfig(tier)) : 0;
		int nextThreshold = GenericHelper.GetInt(kServer.GSI_VIP_DOLLAR_THRESHOLD, nextTierConfig);
		// Example: thresholds 100 and 250 with spending 175 give 75 / 150 = 0.5. When the next
		// threshold is not above the current one, the bar is full, which also avoids dividing by
		// zero.
		float progress = nextThreshold > currentThreshold ? (float)(spending - currentThreshold) / (nextThreshold - currentThreshold) : 1f;
		// Spending below the current threshold would give a negative value; the clamp turns it
		// into an empty bar.
		refs.fillBar.fillAmount = Mathf.Clamp01(progress);
		refs.progressBarLabel.text = "$" + spending + " / $" + nextThreshold;

		Dictionary<string, string> tags = new Dictionary<string, string>();
		// Max keeps the amount from going negative: spending 175 against 250 gives "75". The same
		// tags also fill the reward title.
		tags.Add("FMT_AMOUNT", Mathf.Max(0, nextThreshold - spending).ToString());
		tags.Add("FMT_NUMBER", (tier + 1).ToString());
		refs.tierProgressLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_VIP_SPEND_TO_REACH", tags);

		refs.nextTierBadgeNumber.text = "V" + (tier + 1);
		refs.nextTierBadgeImg.spriteName = Singleton<cVip>.Instance.GetBadgeSpriteName(tier + 1);
		refs.nextTierRewardTitle.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_VIP_NEXT_TIER_REWARDS", tags);

		// The next tier's rewards: its one-time gift, the extra gifts it can receive and its daily
		// bonus multiplier.
		int giftQuantity = GenericHelper.GetInt(kServer.GSI_VIP_ONE_TIME_GIFT_ITEM_QUANTITY, nextTierConfig);
		// The one-time gift row shows only for a positive quantity. The second gift slot is always
		// hidden.
		NGUITools.SetActive(refs.NextRewardOneTimeGift1Ref.gameObject, giftQuantity > 0);
		refs.NextRewardOneTimeGift1Ref.itemName.text = Singleton<cVip>.Instance.GetOneTimeGiftName(nextTierConfig);
		refs.NextRewardOneTimeGift1Ref.rewardCount.text = "x" + giftQuantity;
		NGUITools.SetActive(refs.NextRewardOneTimeGift2Ref.gameObject, false);

		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_BONUS_GIFTS", refs.NextRewardGiftBoxRef.itemName);
		refs.NextRewardGiftBoxRef.rewardCount.text = "+" + GenericHelper.GetInt(kServer.GSI_VIP_BONUS_GIFTS_RECEIVABLE_QUANTITY, nextTierConfig);

		Singleton<cLocale>.Instance.SetLabelString("KEY_DAILY_BONUS", refs.NextRewardItemRef.itemName);
		refs.NextRewardItemRef.rewardCount.text = "x" + GenericHelper.GetInt(kServer.GSI_VIP_DAILY_BONUS_MULTIPLIER, nextTierConfig);
	}

	public void Close()
	{
		// Only hides the view. Labels keep their text until the next Open.
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.mainView, false);
	}
}
