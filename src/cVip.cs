using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls the VIP dialog and its three tabs: main (tier and progress), market (VIP-only items)
/// and rewards (what each tier gives).
/// </summary>
public class cVip : Singleton<cVip>
{
	public enum CurrentTab
	{
		None,
		vipMain,
		vipMarket,
		vipDetail
	}

	private const string badgeSpriteName = "badge_";
	string selectedTabName = "tabSelected";
	string normalTabName = "tabUnselected";

	public CurrentTab currentTab = CurrentTab.None;
	public bool isOpen = false;
	public rVipMarket vipMarketRefs;

	protected cVip()
	{
	}

	public void OpenVipDialog()
	{
		isOpen = true;
		Singleton<cVipView>.Instance.Open();
	}

	/// <summary>
	/// Also the view stack's close handler, so it takes the dialog off the stack itself.
	/// </summary>
	public void CloseVipDlg()
	{
		if (!isOpen)
		{
			return;
		}
		isOpen = false;
		Singleton<cViewStack>.Instance.PopView(Singleton<cVipView>.Instance.vipDialog);
		Singleton<cVipView>.Instance.CloseVipDlg();
		currentTab = CurrentTab.None;
	}

	public void CloseTab()
	{
		if (currentTab == CurrentTab.vipMain)
		{
			Singleton<cVipMain>.Instance.Close();
		}
		else if (currentTab == CurrentTab.vipMarket)
		{
			Singleton<cVipMarketView>.Instance.Close();
		}
		else if (currentTab == CurrentTab.vipDetail)
		{
			CloseVipDetailView();
		}
		currentTab = CurrentTab.None;
	}

	public void OpenVipMainView()
	{
		if (currentTab == CurrentTab.vipMain)
		{
			return;
		}
		CloseTab();
		currentTab = CurrentTab.vipMain;
		Singleton<cVipMain>.Instance.Open();
	}

	public void OpenVipMarket()
	{
		if (currentTab == CurrentTab.vipMarket)
		{
			return;
		}
		CloseTab();
		currentTab = CurrentTab.vipMarket;
		SelectTab();
		Singleton<cVipMarketView>.Instance.Open();
	}

	/// <summary>
	/// The rewards tab lists one row per tier, from tier 1 up, with the spending each needs and its
	/// two rewards; the player's own tier is highlighted.
	/// </summary>
	public void OpenVipDetailView()
	{
		if (currentTab == CurrentTab.vipDetail)
		{
			return;
		}
		CloseTab();
		currentTab = CurrentTab.vipDetail;
		SelectTab();

		NGUITools.SetActive(vipMarketRefs.detailView, true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_TIER", vipMarketRefs.vipTierLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_AMOUNT", vipMarketRefs.amountLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TIER_REWARD", vipMarketRefs.tierRewardLbl);

		for (int tier = 1; tier <= GetMaxTier(); tier++)
		{
			Dictionary<string, object> tierConfig = GetTierConfig(tier);
			GameObject row = Instantiate(Resources.Load("vipDetailItem")) as GameObject;
			row.name = "tier" + tier;
			row.transform.parent = vipMarketRefs.verticalScrollGrid.transform;
			row.transform.localScale = Vector3.one;
			rVipDetailItem rowRefs = row.GetComponent<rVipDetailItem>();

			rowRefs.badgeImage.spriteName = badgeSpriteName + GenericHelper.GetString(kServer.GSI_VIP_BADGE_COLOR, tierConfig);
			rowRefs.badgeNumberLbl.text = "V" + tier;
			rowRefs.tierPurchaseAmountLbl.text = "$" + GenericHelper.GetInt(kServer.GSI_VIP_DOLLAR_THRESHOLD, tierConfig);
			NGUITools.SetActive(rowRefs.darkBackground.gameObject, tier == Singleton<cData>.Instance.PlayerData.VipTier);

			// Reward 1 is the one-time gift of the tier, reward 2 the extra gifts it can receive.
			int giftQuantity = GenericHelper.GetInt(kServer.GSI_VIP_ONE_TIME_GIFT_ITEM_QUANTITY, tierConfig);
			rowRefs.reward1CountLbl.text = "x" + giftQuantity;
			rowRefs.reward1TipText.text = GetOneTimeGiftName(tierConfig);
			NGUITools.SetActive(rowRefs.reward1ComingSoonText.gameObject, giftQuantity <= 0);
			NGUITools.SetActive(rowRefs.reward1Tip.gameObject, false);
			Singleton<cLocale>.Instance.SetLabelString("KEY_COMING_SOON", rowRefs.reward1ComingSoonText);

			int bonusGifts = GenericHelper.GetInt(kServer.GSI_VIP_BONUS_GIFTS_RECEIVABLE_QUANTITY, tierConfig);
			rowRefs.reward2CountLbl.text = "+" + bonusGifts;
			Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_BONUS_GIFTS", rowRefs.reward2TipText);
			NGUITools.SetActive(rowRefs.reward2ComingSoonText.gameObject, bonusGifts <= 0);
			NGUITools.SetActive(rowRefs.reward2Tip.gameObject, false);
			Singleton<cLocale>.Instance.SetLabelString("KEY_COMING_SOON", rowRefs.reward2ComingSoonText);
		}
		vipMarketRefs.verticalScrollGrid.Reposition();
		vipMarketRefs.verticalScroll.ResetPosition();
	}

	private void CloseVipDetailView()
	{
		NGUITools.DestroyChildren(vipMarketRefs.verticalScrollGrid.transform);
		NGUITools.SetActive(vipMarketRefs.detailView, false);
	}

	/// <summary>
	/// Rebuilds the market list after a purchase so owned and sold-out marks are current.
	/// </summary>
	public void ReOpenVipMarket()
	{
		if (currentTab != CurrentTab.vipMarket)
		{
			return;
		}
		Singleton<cVipMarketView>.Instance.Close();
		Singleton<cVipMarketView>.Instance.Open();
	}

	public void RefreshLabels()
	{
		if (!isOpen)
		{
			return;
		}
		Singleton<cVipView>.Instance.RefreshLabels();
		if (currentTab == CurrentTab.vipMarket)
		{
			Singleton<cVipMarketView>.Instance.RefreshItemsCosts();
		}
	}

	/// <summary>
	/// Exactly one tab gets the selected sprite and text colour.
	/// </summary>
	public void SelectTab()
	{
		SetTab(vipMarketRefs.vipMainTab, vipMarketRefs.vipMainTabLabel, currentTab == CurrentTab.vipMain);
		SetTab(vipMarketRefs.vipMarketTab, vipMarketRefs.vipMarketTabLabel, currentTab == CurrentTab.vipMarket);
		SetTab(vipMarketRefs.vipDetailTab, vipMarketRefs.vipDetailTabLabel, currentTab == CurrentTab.vipDetail);
	}

	private void SetTab(UIButton tab, UILabel tabLabel, bool selected)
	{
		tab.normalSprite = selected ? selectedTabName : normalTabName;
		if (selected)
		{
			GenericHelper.SetSelectedTabTextColor(tabLabel);
		}
		else
		{
			GenericHelper.SetUnselectedTabTextColor(tabLabel);
		}
	}

	/// <summary>
	/// Settings of one tier from GameData.VipSettingsDictionary; null above the last tier.
	/// </summary>
	public Dictionary<string, object> GetTierConfig(int tier)
	{
		return GenericHelper.GetDictionary(tier.ToString(), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
	}

	public int GetMaxTier()
	{
		int tier = 0;
		while (GetTierConfig(tier + 1) != null)
		{
			tier++;
		}
		return tier;
	}

	public string GetBadgeSpriteName(int tier)
	{
		return badgeSpriteName + GenericHelper.GetString(kServer.GSI_VIP_BADGE_COLOR, GetTierConfig(tier));
	}

	/// <summary>
	/// The catalog name of a tier's one-time gift, or empty when the tier gives none.
	/// </summary>
	public string GetOneTimeGiftName(Dictionary<string, object> tierConfig)
	{
		string giftId = GenericHelper.GetString(kServer.GSI_VIP_ONE_TIME_GIFT_ITEM_ID, tierConfig);
		Dictionary<string, object> catalogDict = giftId == null ? null : GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, giftId) as Dictionary<string, object>;
		if (catalogDict == null)
		{
			return string.Empty;
		}
		Dictionary<string, object> localizedNames = GenericHelper.GetValue<string, object>(catalogDict, kServer.CW_ITEM_NAME_MULTI_LINGUAL) as Dictionary<string, object>;
		return Singleton<cLocale>.Instance.GetLocalizedDynamicString(localizedNames, GenericHelper.GetString(kServer.CW_ITEM_NAME, catalogDict));
	}
}
