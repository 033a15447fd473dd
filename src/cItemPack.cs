/*
 * Manages one item pack offer at a time, held in the game data as the currently enabled pack.
 * LoadItemPack picks that pack from a server answer, Open builds the panel from it, and
 * UpdateTimer refreshes the countdown while the panel exists. A purchase runs from BuyItemPack
 * through the app store callbacks to a GET request to the game server. On success, the handler
 * ends the offer, keeps the granted rewards in boughtRewardDict, closes the panel and shows the
 * rewards. Close restores the HUD only when Open had disabled it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item pack offer: a time-limited bundle of gems, a hero and items sold for real money. The
/// app store takes the payment, the game server checks the receipt and grants the contents, and
/// the bought panel then shows them one by one.
/// </summary>
public class cItemPack : Singleton<cItemPack>
{
	/// <summary>
	/// StorePurchaseUnpaid's sibling StorePurchasePaid appends the unique id, pack id, product id
	/// and receipt, joined by slashes, to this prefix.
	/// </summary>
	private const string ITEM_PACK_PURCHASE_URL_STRING = "item_pack/f/";

	private GameObject itemPackView;
	private rItemPack refs;
	/// <summary>
	/// Set by Open and read by Close. The HUD is disabled and re-enabled only when the panel was
	/// not opened from the market.
	/// </summary>
	private bool isOpenedFromMarket;
	/// <summary>
	/// Rewards of the last completed purchase. ShowPreviouslyBoughtItemPackRewards empties this
	/// field before showing them, so they are shown at most once.
	/// </summary>
	private Dictionary<string, object> boughtRewardDict;

	protected cItemPack()
	{
	}

	/// <summary>
	/// Open returns early while this is true, and Close does nothing while it is false.
	/// </summary>
	public bool IsOpen
	{
		get { return itemPackView != null; }
	}

	/// <summary>
	/// Picks the pack on offer from the offers of an answer ("i3419", each naming its catalog pack
	/// with "i57"): the first starter or item pack with time left whose level range holds the
	/// player.
	/// </summary>
	public void LoadItemPack(Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> offers = GenericHelper.GetDictionary(kServer.GSI_OFFER_PRODUCTS, responseDict);
		// Without an offers entry the answer changes nothing, and any pack enabled earlier stays
		// enabled.
		if (offers == null)
		{
			return;
		}

		int level = Singleton<cData>.Instance.PlayerData.Level;
		foreach (KeyValuePair<string, object> kvp in offers)
		{
			Dictionary<string, object> offerDict = kvp.Value as Dictionary<string, object>;
			string packId = GenericHelper.GetString(kServer.GSI_ITEM_ID, offerDict);
			// An offer with no pack id, or with an id missing from the live catalog, gets a null
			// catalog entry and is skipped.
			Dictionary<string, object> catalogDict = packId == null ? null : GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, packId) as Dictionary<string, object>;
			int packType = GenericHelper.GetInt(kServer.CW_ITEM_TYPE, catalogDict);
			if (catalogDict == null || (packType != kServer.TYPE_STARTER_PACK && packType != kServer.TYPE_ITEM_PACK_SEGMENTED))
			{
				continue;
			}

			mItemPack itemPack = new mItemPack(catalogDict, offerDict, packType);
			if (itemPack.RemainingTime <= 0)
			{
				continue;
			}
			// Only segmented packs have a level range; starter packs pass at any level. With
			// MinLevel 10 and MaxLevel 20, a level 15 player gets the pack, while level 9 or 21
			// skips it.
			if (packType == kServer.TYPE_ITEM_PACK_SEGMENTED && (level < itemPack.MinLevel || level > itemPack.MaxLevel))
			{
				continue;
			}
			itemPack.EnableItemPack = true;
			Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack = itemPack;
			// The first matching offer in enumeration order wins, and the remaining offers are not
			// examined.
			return;
		}
	}

	public void Open(bool fromMarket)
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		// The panel does not open without an enabled pack that has time left.
		if (IsOpen || itemPack == null || itemPack.RemainingTime <= 0)
		{
			return;
		}

		isOpenedFromMarket = fromMarket;
		itemPackView = Instantiate(Resources.Load("ItemPack")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(itemPackView, Close, ViewScreen.Dialog);
		itemPackView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		itemPackView.transform.localPosition = Vector3.zero;
		itemPackView.transform.localScale = Vector3.one;
		refs = itemPackView.GetComponent<rItemPack>();
		if (!fromMarket)
		{
			Singleton<cHUD>.Instance.DisableHud();
		}
		Singleton<cAudioUtilities>.Instance.PlayBgmItemPack();

		string typeKey = itemPack.ItemPackType == kServer.TYPE_STARTER_PACK ? "KEY_STARTER_PACK" : "KEY_ITEM_PACK";
		SetShadowedLabel(refs.itemPackTypeLabel, refs.itemPackTypeLabelWithDarkShadow, refs.itemPackTypeLabelWithLightShadow, Singleton<cLocale>.Instance.GetString(typeKey));
		SetShadowedLabel(refs.itemPackLabel, refs.itemPackLabelWithDarkShadow, refs.itemPackLabelWithLightShadow, Singleton<cLocale>.Instance.GetLocalizedDynamicString(itemPack.LocalizedItemPackNameDictionary, itemPack.Name));
		Singleton<cLocale>.Instance.SetLabelString("KEY_LIMITED_TIME", refs.limitedLabel);
		refs.itemPackPriceLabel.text = itemPack.Price;
		UpdateTimer();

		// The first reward card shows the gems, then one card per item; cards left over are hidden.
		int card = 0;
		// The card count check keeps an empty card list from being indexed.
		if (itemPack.RewardGems > 0 && card < refs.itemRewardList.Count)
		{
			rItemPackReward gemCard = refs.itemRewardList[card++];
			gemCard.itemID = 0;
			Singleton<cLocale>.Instance.SetLabelString("KEY_GEMS", gemCard.itemNameLabel);
			gemCard.amountLabel.text = itemPack.RewardGems.ToString();
			gemCard.itemCountLabel.text = string.Empty;
			NGUITools.SetActive(gemCard.attackPlaceholder.gameObject, false);
			NGUITools.SetActive(gemCard.defensePlaceholder.gameObject, false);
		}
		foreach (mIsoObjectExt item in itemPack.RewardItemArray)
		{
			// Items beyond the number of cards are not shown.
			if (card >= refs.itemRewardList.Count)
			{
				break;
			}
			SetRewardCard(refs.itemRewardList[card++], item);
		}
		for (; card < refs.itemRewardList.Count; card++)
		{
			NGUITools.SetActive(refs.itemRewardList[card].gameObject, false);
		}
	}

	/// <summary>
	/// The label and both of its shadow copies get the same text so they stay in step.
	/// </summary>
	private void SetShadowedLabel(UILabel label, UILabel darkShadow, UILabel lightShadow, string text)
	{
		label.text = text;
		darkShadow.text = text;
		lightShadow.text = text;
	}

	public void SetRewardCard(rItemPackReward card, mIsoObjectExt item)
	{
		card.itemID = item.ItemID;
		card.itemNameLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		card.itemCountLabel.text = "x" + item.OwnedCount;
		card.amountLabel.text = string.Empty;
		card.attackLabel.text = item.Attack.ToString();
		card.defenseLabel.text = item.Defense.ToString();
		// The attack and defense placeholders show only for values above zero.
		NGUITools.SetActive(card.attackPlaceholder.gameObject, item.Attack > 0);
		NGUITools.SetActive(card.defensePlaceholder.gameObject, item.Defense > 0);
		card.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, card.itemImage);
	}

	public void UpdateTimer()
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		// Before Open and after Close, refs is null, so this does nothing.
		if (refs == null || itemPack == null)
		{
			return;
		}
		refs.itemPackTimerLabel.text = GenericHelper.getTimerStringValue(itemPack.RemainingTime);
	}

	public void OpenHeroInfo()
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		if (itemPack == null || itemPack.RewardedHero == null)
		{
			return;
		}
		// Opens the hero detail view for the pack's hero, wrapped in a new mHero built from its
		// base data.
		Singleton<cHeroDetailView>.Instance.Open(new mHero(null, itemPack.RewardedHero, null));
	}

	/// <summary>
	/// The pack is paid for through the app store; nothing is granted until the game server has
	/// checked the receipt.
	/// </summary>
	public void BuyItemPack()
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		// A missing or expired pack starts no store purchase.
		if (itemPack == null || itemPack.RemainingTime <= 0)
		{
			return;
		}
		AppStore.Purchase(itemPack.ProductID, StorePurchasePaid, StorePurchaseUnpaid);
	}

	public void StorePurchasePaid(string productId, string receipt)
	{
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		// The loading overlay stays up until the complete or failed handler hides it.
		Singleton<SNSLoader>.Instance.Show(false);
		// With unique id u1, pack id 42, product id p and receipt r, the URL is
		// item_pack/f/u1/42/p/r.
		string url = ITEM_PACK_PURCHASE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemPack.ItemID + "/" + productId + "/" + receipt;
		Singleton<cServer>.Instance.SendGetRequest(url, ItemPackPurchaseComplete, ItemPackPurchaseFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void StorePurchaseUnpaid(string productId)
	{
		// Only a dialog is shown; the pack stays enabled and can be bought again.
		Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_PURCHASE_NOT_COMPLETED", cCommonDialog.dialogButtonType.Ok, null);
	}

	/// <summary>
	/// The pack is sold once: the offer ends, and the rewards are kept until the bought panel has
	/// shown them.
	/// </summary>
	public void ItemPackPurchaseComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cAudioUtilities>.Instance.PlaySfxCoins();

		// The tier is read before the user data update, so a rise from 2 to 3 sets the flag. The
		// bought panel's callback CheckAndShowTierUpDialog then acts on it.
		int vipTier = Singleton<cData>.Instance.PlayerData.VipTier;
		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i4", responseDict);
		if (userDataDict != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userDataDict, false);
		}
		if (Singleton<cData>.Instance.PlayerData.VipTier > vipTier)
		{
			Singleton<cVipTierUpDialog>.Instance.showTierUpDialog = true;
		}

		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		if (itemPack != null)
		{
			itemPack.EnableItemPack = false;
			// With zero time left, Open and BuyItemPack refuse the pack from now on.
			itemPack.RemainingTime = 0;
		}
		// Removes the pack's HUD icon and its market entry.
		Singleton<cHUD>.Instance.ReplacePriorityItems("ICON_TYPE_ITEM_PACK");
		Singleton<cLiveOpsMarket>.Instance.ShowItemPack(false);
		boughtRewardDict = GenericHelper.GetDictionary("i66", responseDict);

		// The panel is closed first, and the rewards stored above are shown after it.
		Close();
		ShowPreviouslyBoughtItemPackRewards();
	}

	public void ItemPackPurchaseFailed()
	{
		// On failure only the overlay is hidden; the pack stays on offer.
		Singleton<SNSLoader>.Instance.Hide();
	}

	/// <summary>
	/// Shows the rewards of a bought pack that have not been shown yet: gems, heroes ("i3160")
	/// and items ("i62") as the server granted them.
	/// </summary>
	public void ShowPreviouslyBoughtItemPackRewards()
	{
		if (boughtRewardDict == null)
		{
			return;
		}
		Dictionary<string, object> rewardDict = boughtRewardDict;
		// The field is cleared before processing, so a repeated call returns at the null check.
		boughtRewardDict = null;

		List<mIsoObjectExt> rewardItems = new List<mIsoObjectExt>();
		Dictionary<string, object> items = GenericHelper.GetDictionary("i62", rewardDict);
		if (items != null)
		{
			foreach (KeyValuePair<string, object> kvp in items)
			{
				Dictionary<string, object> itemDict = kvp.Value as Dictionary<string, object>;
				int typeId = GenericHelper.GetInt("i57", itemDict);
				Dictionary<string, object> catalogDict = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, typeId.ToString()) as Dictionary<string, object>;
				mIsoObjectExt item = new mIsoObjectExt(catalogDict, typeId);
				// Each item's instance id is its key in the granted-items dictionary.
				item.InstanceId = kvp.Key;
				item.TimeStamp = GenericHelper.GetInt("i59", itemDict);
				item.OwnedCount = GenericHelper.GetInt("i67", itemDict);
				// Stackable items go into the stack inventory and their counter is created with
				// the owned count. Other items are stored, added to the object inventory and the
				// player's map inventory, and their counter is raised by the owned count.
				if (GenericHelper.IsStackableobject(item))
				{
					Singleton<cInventory>.Instance.AddItemToInventory(item);
					Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(item.ItemID, item.OwnedCount);
				}
				else
				{
					item.IsStored = true;
					Singleton<cInventory>.Instance.AddItemToInventoryObjectsDict(item);
					Singleton<cIso>.Instance.addToCurrentPlayerInventory(item);
					Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(item.ItemID, item.OwnedCount);
				}
				rewardItems.Add(item);
			}
		}

		List<mHero> rewardHeroes = new List<mHero>();
		Dictionary<string, object> heroes = GenericHelper.GetDictionary("i3160", rewardDict);
		if (heroes != null)
		{
			foreach (KeyValuePair<string, object> kvp in heroes)
			{
				Dictionary<string, object> heroDict = kvp.Value as Dictionary<string, object>;
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, GenericHelper.GetString("i57", heroDict));
				mHero hero = new mHero(heroDict, heroBase, kvp.Key);
				rewardHeroes.Add(hero);
				// The hero is written under its key, replacing any hero already stored with that
				// key.
				Singleton<cData>.Instance.PlayerData.HeroDictionary[kvp.Key] = hero;
			}
		}

		int rewardGems = GenericHelper.GetInt("i17", rewardDict);
		// Passes the gem total after the user data update together with the granted gems, heroes
		// and items.
		Singleton<cItemPackBoughtPanelView>.Instance.Open(Singleton<cData>.Instance.PlayerData.Gems, rewardGems, rewardHeroes, rewardItems, Singleton<cVipTierUpDialog>.Instance.CheckAndShowTierUpDialog);
	}

	public void Close()
	{
		if (!IsOpen)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(itemPackView);
		Destroy(itemPackView);
		itemPackView = null;
		refs = null;
		if (!isOpenedFromMarket)
		{
			Singleton<cHUD>.Instance.EnableHud();
		}
		// Map music resumes whether or not the panel came from the market.
		Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
	}
}
