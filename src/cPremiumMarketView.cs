/*
 * Builds the premium market view from a prefab parented to the HUD camera and fills its grid with
 * one cell per pack of the selected tab. Open sets up the view once and hands off to OpenTab,
 * which rebuilds the grid from the store product lists or from the catalog's laundering items.
 * Tapping a cell goes through ItemTapped to the app store or to cPremiumMarketServer. A paid store
 * purchase continues through StorePurchasePaid, a receipt check on the server and ReceiptVerified,
 * which updates the player data and refreshes the view through PurchaseSuccessDialog. Close undoes
 * the view stack, HUD and market state that Open set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The premium market: gem packs sold for real money through the app store (Gems tab) and gold
/// traded for gems on the game server (Gold tab). While a gem sale runs, its packs and timer show.
/// </summary>
public class cPremiumMarketView : Singleton<cPremiumMarketView>
{
	public enum Tab
	{
		Gems,
		Gold
	}

	private const string VERIFY_RECEIPT_URL_STRING = "verify_receipt/f/";
	private const string REGULAR_LIST_KEY = "REGULAR_INAPP_ITEM_LIST";
	private const string SALES_LIST_KEY = "SALES_INAPP_ITEM_LIST";
	string selectedTabName = "tabSelected";
	string normalTabName = "tabUnselected";

	public bool isOpen = false;
	public bool shouldCheckForSaleEnd = false;
	public bool isSaleEndDialogShown = false;

	private GameObject premiumMarket;
	private rPremiumMarket refs;
	private Tab currentTab;
	private bool isOpenedFromMarket;
	private bool shouldEnableHudOnClose;
	private int vipTierBeforePurchase;

	protected cPremiumMarketView()
	{
	}

	/// <summary>
	/// isFromMarket: opened from the market main dialog, which comes back on close. shouldDisableHud:
	/// the HUD is hidden while the market is open and shown again on close.
	/// </summary>
	public void Open(bool isFromMarket, Tab tab, bool shouldDisableHud)
	{
		// A second Open while the view exists only switches tab; the isFromMarket and HUD flags
		// from the first Open stay in force.
		if (isOpen)
		{
			OpenTab(tab);
			return;
		}
		Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.GEM_MARKET_OPEN);

		premiumMarket = Instantiate(Resources.Load("PremiumMarket")) as GameObject;
		refs = premiumMarket.GetComponent<rPremiumMarket>();
		Singleton<cViewStack>.Instance.PushView(premiumMarket, Close, ViewScreen.FullScreenBlurr);
		premiumMarket.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		premiumMarket.transform.localPosition = Vector3.zero;
		premiumMarket.transform.localScale = Vector3.one;

		isOpen = true;
		isOpenedFromMarket = isFromMarket;
		// The HUD is enabled again on close exactly when this Open disabled it.
		shouldEnableHudOnClose = shouldDisableHud;
		shouldCheckForSaleEnd = IsSaleRunning();
		isSaleEndDialogShown = false;
		Singleton<cIso>.Instance.isUIOpen = true;
		if (shouldDisableHud)
		{
			Singleton<cHUD>.Instance.DisableHud();
		}

		Singleton<cLocale>.Instance.SetLabelString("KEY_GEM_GOLD", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GEMS", refs.gemsTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", refs.goldTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SALE", refs.saleLabel);
		RefreshLabels();

		// The tab is switched from the other one so OpenTab always builds the list.
		currentTab = tab == Tab.Gems ? Tab.Gold : Tab.Gems;
		OpenTab(tab);
	}

	public void OpenTab(Tab tab)
	{
		// The rebuild is skipped when the tab is already shown with cells; an empty grid on the
		// same tab is rebuilt, so a pack list that came back empty is tried again.
		if (tab == currentTab && refs.grid.transform.childCount > 0)
		{
			return;
		}
		currentTab = tab;

		refs.gemsTab.normalSprite = tab == Tab.Gems ? selectedTabName : normalTabName;
		refs.goldTab.normalSprite = tab == Tab.Gold ? selectedTabName : normalTabName;
		if (tab == Tab.Gems)
		{
			GenericHelper.SetSelectedTabTextColor(refs.gemsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(refs.goldTabLabel);
		}
		else
		{
			GenericHelper.SetSelectedTabTextColor(refs.goldTabLabel);
			GenericHelper.SetUnselectedTabTextColor(refs.gemsTabLabel);
		}

		// Cells of the previous tab are destroyed before the new ones are added, and the grid is
		// repositioned and the scroll reset afterwards so the list starts at the top.
		NGUITools.DestroyChildren(refs.grid.transform);
		if (tab == Tab.Gems)
		{
			LoadGemPacks();
		}
		else
		{
			LoadGoldPacks();
		}
		refs.grid.Reposition();
		refs.scroll.ResetPosition();

		// The sale banner and timer appear on the Gems tab only, and only while the sale has time
		// left.
		bool isSaleOn = IsSaleRunning() && tab == Tab.Gems;
		NGUITools.SetActive(refs.saleBanner, isSaleOn);
		if (isSaleOn)
		{
			UpdateTimer();
		}
	}

	private bool IsSaleRunning()
	{
		// A sale counts as running only when a SalesItem exists and its RemainingTime is above
		// zero; zero or less reads as ended.
		return Singleton<cData>.Instance.GameData.SalesItem != null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime > 0;
	}

	/// <summary>
	/// The store's product lists come with the start answer; they are read into
	/// GameData.StoreItemDictionary the first time they are needed.
	/// </summary>
	private List<mStoreItem> GetStoreItems(string listKey)
	{
		Dictionary<string, object> storeItems = Singleton<cData>.Instance.GameData.StoreItemDictionary;
		List<mStoreItem> list = GenericHelper.GetValue<string, object>(storeItems, listKey) as List<mStoreItem>;
		// The cache is keyed by list name, so the sale and regular lists are built and kept
		// separately.
		if (list != null)
		{
			return list;
		}

		string serverKey = listKey == SALES_LIST_KEY ? kServer.GSI_IN_APP_SALE_VARIANTS : kServer.GSI_IN_APP_PRODUCTS;
		list = new List<mStoreItem>();
		// A missing product list gives an empty list, which is still cached, so later calls do not
		// look at the loading response again.
		List<object> products = GenericHelper.GetList(serverKey, Singleton<cLoading>.Instance.ecResponseDict);
		if (products != null)
		{
			foreach (object product in products)
			{
				Dictionary<string, object> productDict = product as Dictionary<string, object>;
				if (productDict != null)
				{
					list.Add(new mStoreItem(productDict));
				}
			}
		}
		// Sorted by InAppPrice ascending so the cheapest pack comes first; List.Sort is not
		// stable, so equal prices may come in any order.
		list.Sort((a, b) => a.InAppPrice.CompareTo(b.InAppPrice));
		storeItems[listKey] = list;
		return list;
	}

	private void LoadGemPacks()
	{
		// Whether a sale runs is checked at each build, so a rebuild after the sale ends shows the
		// regular packs.
		List<mStoreItem> storeItems = GetStoreItems(IsSaleRunning() ? SALES_LIST_KEY : REGULAR_LIST_KEY);
		for (int i = 0; i < storeItems.Count; i++)
		{
			mStoreItem storeItem = storeItems[i];
			rPremiumMarketItem itemRefs = AddCell(i);
			itemRefs.productID = storeItem.ProductID;
			itemRefs.nameLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(storeItem.LocalizedNameDictionary, storeItem.Name);
			itemRefs.amountLabel.text = storeItem.Gems.ToString();
			itemRefs.priceLabel.text = storeItem.Price;
			itemRefs.iconSprite.spriteName = "gemIcon";
			NGUITools.SetActive(itemRefs.priceGemIcon, false);
		}
	}

	/// <summary>
	/// Gold packs are the catalog's laundering items: Coins is the gold given, Diamonds the gems
	/// it costs.
	/// </summary>
	private void LoadGoldPacks()
	{
		List<mIsoObjectExt> goldPacks = new List<mIsoObjectExt>();
		foreach (KeyValuePair<string, object> kvp in Singleton<cData>.Instance.GameData.LiveCatalogDictionary)
		{
			Dictionary<string, object> catalogDict = kvp.Value as Dictionary<string, object>;
			// Only catalog entries whose item type equals kServer.TYPE_LAUNDERING become gold
			// packs, and the dictionary key is parsed as the item id.
			if (catalogDict != null && GenericHelper.GetInt(kServer.CW_ITEM_TYPE, catalogDict) == kServer.TYPE_LAUNDERING)
			{
				goldPacks.Add(new mIsoObjectExt(catalogDict, GenericHelper.IntValue(kvp.Key)));
			}
		}
		// Sorted by gem cost ascending: packs costing 50, 10 and 25 gems show as 10, 25, 50.
		goldPacks.Sort((a, b) => a.Diamonds.CompareTo(b.Diamonds));

		for (int i = 0; i < goldPacks.Count; i++)
		{
			mIsoObjectExt goldPack = goldPacks[i];
			rPremiumMarketItem itemRefs = AddCell(i);
			itemRefs.itemID = goldPack.ItemID;
			itemRefs.gems = goldPack.Diamonds;
			itemRefs.nameLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(goldPack.MultiLingualItemName, goldPack.ItemName);
			itemRefs.amountLabel.text = goldPack.Coins.ToString();
			itemRefs.priceLabel.text = goldPack.Diamonds.ToString();
			itemRefs.iconSprite.spriteName = "goldIcon";
			NGUITools.SetActive(itemRefs.priceGemIcon, true);
			// Packs the player cannot afford get the short-of-currency price color; tapping one
			// still reaches ItemTapped, which shows the need-gems dialog.
			if (goldPack.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
			{
				GenericHelper.SetLessCurrencyTextColor(itemRefs.priceLabel);
			}
		}
	}

	private rPremiumMarketItem AddCell(int index)
	{
		// Cells are named item plus their index in the sorted list, so item0 is the cheapest pack.
		GameObject cell = Instantiate(Resources.Load("premiumMarketItem")) as GameObject;
		cell.name = "item" + index;
		cell.transform.parent = refs.grid.transform;
		cell.transform.localScale = Vector3.one;
		return cell.GetComponent<rPremiumMarketItem>();
	}

	/// <summary>
	/// A gem pack goes to the app store; a gold pack is traded for gems on the game server.
	/// </summary>
	public void ItemTapped(rPremiumMarketItem itemRefs)
	{
		if (currentTab == Tab.Gems)
		{
			// The VIP tier is saved before paying so that ReceiptVerified can tell whether this
			// purchase raised it.
			vipTierBeforePurchase = Singleton<cData>.Instance.PlayerData.VipTier;
			Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.GEM_PURCHASE_ATTEMPT);
			AppStore.Purchase(itemRefs.productID, StorePurchasePaid, StorePurchaseUnpaid);
		}
		else if (itemRefs.gems > Singleton<cData>.Instance.PlayerData.Gems)
		{
			// Passes false so that cancelling the need-gems dialog does not turn the HUD back on
			// over the market.
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
		}
		else
		{
			Singleton<cPremiumMarketServer>.Instance.DoLaundering(itemRefs.itemID.ToString());
		}
	}

	/// <summary>
	/// The store took the payment; the game server checks the receipt and credits the gems.
	/// </summary>
	private string paidProductId;
	private string paidReceipt;

	public void StorePurchasePaid(string productId, string receipt)
	{
		// Product id and receipt are kept for the analytics call in ReceiptVerified, which runs
		// only after the server answers.
		paidProductId = productId;
		paidReceipt = receipt;
		Singleton<SNSLoader>.Instance.Show(false);
		// The player's UniqueId, the product id and the receipt follow the endpoint as
		// slash-separated path parts.
		string url = VERIFY_RECEIPT_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + productId + "/" + receipt;
		Singleton<cServer>.Instance.SendGetRequest(url, ReceiptVerified, ReceiptVerificationFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void StorePurchaseUnpaid(string productId)
	{
		// An unpaid purchase only informs the player: nothing is credited, and the tier snapshot
		// stays as it was.
		Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_PURCHASE_NOT_COMPLETED", cCommonDialog.dialogButtonType.Ok, null);
	}

	/// <summary>
	/// A verified purchase is logged as a business event with its price.
	/// </summary>
	public void ReceiptVerified(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cAnalytics>.Instance.LogTransaction(paidProductId, paidReceipt);
		// The answer's "i4" entry, when present, updates the player data; without it, the success
		// dialog and the tier check still run on the old values.
		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i4", responseDict);
		if (userDataDict != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userDataDict, false);
		}
		Singleton<cAudioUtilities>.Instance.PlaySfxCoins();
		PurchaseSuccessDialog();

		// Only a tier above the one saved in ItemTapped sets the tier-up flag;
		// CheckAndShowTierUpDialog runs either way.
		if (Singleton<cData>.Instance.PlayerData.VipTier > vipTierBeforePurchase)
		{
			Singleton<cVipTierUpDialog>.Instance.showTierUpDialog = true;
		}
		Singleton<cVipTierUpDialog>.Instance.CheckAndShowTierUpDialog();
	}

	public void ReceiptVerificationFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void PurchaseSuccessDialog()
	{
		// On the Gold tab the cells are rebuilt so the price colors match the new gem balance; the
		// Gems tab keeps its cells.
		Singleton<cHUD>.Instance.RefreshHudLabels();
		if (isOpen)
		{
			RefreshLabels();
			if (currentTab == Tab.Gold)
			{
				NGUITools.DestroyChildren(refs.grid.transform);
				LoadGoldPacks();
				refs.grid.Reposition();
			}
		}
		Singleton<cMarket>.Instance.RefreshLabels();
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_PURCHASE_SUCCESSFUL", cCommonDialog.dialogButtonType.Ok, null);
	}

	public void RefreshLabels()
	{
		if (refs == null)
		{
			return;
		}
		refs.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		refs.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
	}

	public void UpdateTimer()
	{
		// Does nothing once the sale has no time left, so the label keeps its last value until
		// RemoveSalesItems hides the banner.
		if (refs == null || !IsSaleRunning())
		{
			return;
		}
		refs.saleTimerLabel.text = GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.SalesItem.RemainingTime);
	}

	/// <summary>
	/// After a sale ends the regular packs replace the sale packs.
	/// </summary>
	public void RemoveSalesItems()
	{
		// With the market closed there is nothing to replace, because the next Open checks the
		// sale state again.
		if (!isOpen)
		{
			return;
		}
		NGUITools.SetActive(refs.saleBanner, false);
		if (currentTab == Tab.Gems)
		{
			NGUITools.DestroyChildren(refs.grid.transform);
			LoadGemPacks();
			refs.grid.Reposition();
		}
	}

	public void Close()
	{
		if (!isOpen)
		{
			return;
		}
		isOpen = false;
		shouldCheckForSaleEnd = false;
		Singleton<cViewStack>.Instance.PopView(premiumMarket);
		Destroy(premiumMarket);
		premiumMarket = null;
		refs = null;
		if (!Singleton<cMarket>.Instance.isOpen)
		{
			Singleton<cIso>.Instance.isUIOpen = false;
		}

		if (shouldEnableHudOnClose)
		{
			Singleton<cHUD>.Instance.EnableHud();
		}
		// The market main dialog comes back only after an Open from the market, and only if that
		// market is still open.
		if (isOpenedFromMarket && Singleton<cMarket>.Instance.isOpen)
		{
			Singleton<cMarket>.Instance.EnableMarketMainDialog();
		}
	}
}
