/*
 * Builds and keeps the gift shop screen under the HUD camera. Open creates the layout, pushes it
 * on the view stack with cGifts.CloseGiftShop as its close handler, and asks cGifts to fill it.
 * Cards are then added, refreshed or removed by gift supply id, and the empty label follows the
 * grid's child count. ShowOpenGiftDialog applies an open answer to the player data and, only while
 * the shop is open, shows a second dialog for the package. Close tears down both views and clears
 * the shared state so Open can run again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gift shop's view: a card per waiting package (cGifts decides which), the day's counters,
/// and the dialog of an opened package with what it held.
/// </summary>
public class cGiftsView : Singleton<cGiftsView>
{
	private const string LAYOUT = "Gifts";
	private const string CARD_LAYOUT = "GiftCard";
	private const string OPENED_LAYOUT = "GiftOpened";

	public bool isOpen;
	/// <summary>
	/// Root of the shop layout; null while closed.
	/// </summary>
	public GameObject giftView;
	/// <summary>
	/// The opened-package dialog, also stored in giftRef.giftOpenedView while shown.
	/// </summary>
	public GameObject giftOpenedView;

	private rGifts giftRef;
	private mGiftSupply openedGift;

	protected cGiftsView()
	{
	}

	public rGifts GiftRef
	{
		get { return giftRef; }
	}

	/// <summary>
	/// The package whose dialog is open (the thank-you button answers its sender).
	/// </summary>
	public mGiftSupply OpenedGift
	{
		get { return openedGift; }
	}

	public void Open()
	{
		if (isOpen)
		{
			return;
		}
		// Repeated Open calls return above, so only one shop layout exists at a time.
		giftView = Object.Instantiate(Resources.Load(LAYOUT)) as GameObject;
		giftView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		giftView.transform.localPosition = Vector3.zero;
		giftView.transform.localScale = Vector3.one;
		giftRef = giftView.GetComponent<rGifts>();
		Singleton<cViewStack>.Instance.PushView(giftView, Singleton<cGifts>.Instance.CloseGiftShop, ViewScreen.FullScreen);
		isOpen = true;
		Singleton<cLocale>.Instance.SetLabelString("KEY_GIFTS", giftRef.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_GIFTS", giftRef.noGiftsLbl);
		Singleton<cGifts>.Instance.UpdateGiftView();
	}

	public void Close()
	{
		if (!isOpen)
		{
			return;
		}
		// The opened dialog is popped from the view stack and destroyed before the shop view
		// itself.
		if (giftRef != null && giftRef.giftOpenedView != null)
		{
			Singleton<cViewStack>.Instance.PopView(giftOpenedView);
			Object.Destroy(giftOpenedView);
		}
		Object.Destroy(giftView);
		giftView = null;
		giftOpenedView = null;
		giftRef = null;
		openedGift = null;
		isOpen = false;
		Singleton<cHUD>.Instance.EnableHud();
	}

	/// <summary>
	/// A card for the package, or the package's card brought up to date when it has one.
	/// </summary>
	public void CreateGiftCard(mGiftSupply gift)
	{
		if (giftRef == null)
		{
			return;
		}
		// Looking up by id first means a repeated call for the same package updates its card
		// instead of adding a second one.
		rGiftCard card = FindCard(gift.GiftSupplyId);
		if (card == null)
		{
			GameObject cardObject = Object.Instantiate(Resources.Load(CARD_LAYOUT)) as GameObject;
			cardObject.transform.parent = giftRef.giftGrid.transform;
			cardObject.transform.localPosition = Vector3.zero;
			cardObject.transform.localScale = Vector3.one;
			cardObject.name = CARD_LAYOUT + "_" + gift.GiftSupplyId;
			card = cardObject.GetComponent<rGiftCard>();
		}
		card.info = gift;
		card.titleLbl.text = Singleton<cLocale>.Instance.GetString(TitleKey(gift));
		card.senderLbl.text = gift.SenderName;
		// For example, an expiry of 5000 with a game timer of 4400 gives 600 for the timer string;
		// zero or less leaves the label empty.
		int secondsLeft = (int)(GenericHelper.IntValue(gift.Expiry) - Singleton<cData>.Instance.GameData.GameTimer);
		card.expiryLbl.text = secondsLeft > 0 ? GenericHelper.getTimerStringValue(secondsLeft) : string.Empty;
		// The sprite name is the lower-cased enum name, so GIFT_TYPE.VIP gives "gift_card_vip".
		card.icon.spriteName = "gift_card_" + ((GIFT_TYPE)GenericHelper.IntValue(gift.Type)).ToString().ToLowerInvariant();
		giftRef.giftGrid.Reposition();
		giftRef.noGiftsLbl.gameObject.SetActive(false);
	}

	private static string TitleKey(mGiftSupply gift)
	{
		switch ((GIFT_TYPE)GenericHelper.IntValue(gift.Type))
		{
		case GIFT_TYPE.SUPPLY:
			return "KEY_SUPPLY";
		case GIFT_TYPE.VIP:
			return "KEY_VIP_GIFT";
		case GIFT_TYPE.COME_BACK_GIFT:
			return "KEY_COME_BACK_GIFT";
		// Any other type, GIFT_TYPE.GIFT included, falls back to the generic title.
		default:
			return "KEY_GIFT";
		}
	}

	private rGiftCard FindCard(string giftSupplyId)
	{
		if (giftRef == null)
		{
			return null;
		}
		// The true argument includes inactive cards, so hidden cards are found too.
		foreach (rGiftCard card in giftRef.giftGrid.GetComponentsInChildren<rGiftCard>(true))
		{
			if (card.info != null && card.info.GiftSupplyId == giftSupplyId)
			{
				return card;
			}
		}
		return null;
	}

	public void RemoveGiftFromDisplay(string giftSupplyId)
	{
		rGiftCard card = FindCard(giftSupplyId);
		if (card != null)
		{
			RemoveCard(card);
		}
		UpdateEmptyLabel();
	}

	public void RemoveAllSupplies()
	{
		if (giftRef == null)
		{
			return;
		}
		// Type is stored as text, so supplies are matched against the enum's number written as a
		// string.
		string supplyType = ((int)GIFT_TYPE.SUPPLY).ToString();
		foreach (rGiftCard card in giftRef.giftGrid.GetComponentsInChildren<rGiftCard>(true))
		{
			if (card.info != null && card.info.Type == supplyType)
			{
				RemoveCard(card);
			}
		}
		UpdateEmptyLabel();
	}

	private void RemoveCard(rGiftCard card)
	{
		// Detaching first drops the card from the grid's children at once, because Destroy only
		// takes effect at the end of the frame. Reposition and the empty label then see just the
		// remaining cards.
		card.transform.parent = null;
		Object.Destroy(card.gameObject);
		giftRef.giftGrid.Reposition();
	}

	private void UpdateEmptyLabel()
	{
		if (giftRef != null)
		{
			giftRef.noGiftsLbl.gameObject.SetActive(giftRef.giftGrid.transform.childCount == 0);
		}
	}

	/// <summary>
	/// The day's counters: gifts and supplies opened, gifts sent.
	/// </summary>
	public void UpdateGiftSupplyOpened()
	{
		if (giftRef == null)
		{
			return;
		}
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		mGameData gameData = Singleton<cData>.Instance.GameData;
		// The supply limit comes from the alliance settings for the player's rank and honour
		// points, while the gift limits come straight from the game data.
		int supplyOpenLimit = gameData.AllianceSettings.getOpenSupplyCount(player.AllianceInfo.AllianceRank, player.HonourPts);
		// Each line reads label, count and limit, for example "Gifts opened 3/5".
		giftRef.giftsOpenedLbl.text = Singleton<cLocale>.Instance.GetString("KEY_GIFTS_OPENED") + " " + player.OpenGiftCount + "/" + gameData.MaxGiftOpenAllowed;
		giftRef.suppliesOpenedLbl.text = Singleton<cLocale>.Instance.GetString("KEY_SUPPLIES_OPENED") + " " + player.SuppliesOpenedCount + "/" + supplyOpenLimit;
		giftRef.giftsSentLbl.text = Singleton<cLocale>.Instance.GetString("KEY_GIFTS_SENT") + " " + player.SendGiftCount + "/" + gameData.MaxGiftSendAllowed;
		UpdateEmptyLabel();
	}

	/// <summary>
	/// The opened package's dialog. The answer's player data and items are taken on here, and what
	/// it added to the player's gold and gems is shown with the number of items.
	/// </summary>
	public void ShowOpenGiftDialog(mGiftSupply gift, Dictionary<string, object> responseDict)
	{
		mPlayer before = Singleton<cData>.Instance.PlayerData;
		// Gold and gems are copied before the answer is applied so that the gains can be worked
		// out afterwards.
		int gold = before.Gold;
		int gems = before.Gems;
		Dictionary<string, object> userData = GenericHelper.GetDictionary(kServer.GSI_USER_DATA, responseDict);
		if (userData != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userData, true);
		}
		mPlayer after = Singleton<cData>.Instance.PlayerData;
		List<object> items = GenericHelper.GetList(kServer.GSI_ITEM_LIST, responseDict);
		if (items != null)
		{
			foreach (object item in items)
			{
				Singleton<cHubServer>.Instance.ReadRewardItem(GenericHelper.GetInt(kServer.GSI_ITEM_ID, item as Dictionary<string, object>));
			}
		}

		List<string> rewards = new List<string>();
		// Only increases are listed. For example, 100 gold before and 350 after gives "+250" with
		// the gold label.
		if (after.Gold > gold)
		{
			rewards.Add("+" + (after.Gold - gold) + " " + Singleton<cLocale>.Instance.GetString("KEY_GOLD"));
		}
		if (after.Gems > gems)
		{
			rewards.Add("+" + (after.Gems - gems) + " " + Singleton<cLocale>.Instance.GetString("KEY_GEMS"));
		}
		if (items != null && items.Count > 0)
		{
			rewards.Add("+" + items.Count + " " + Singleton<cLocale>.Instance.GetString("KEY_ITEMS"));
		}

		// The player data and items are taken on even when the shop has closed; only the dialog
		// needs the shop to be open.
		if (!isOpen)
		{
			return;
		}
		if (giftRef.giftOpenedView != null)
		{
			// A dialog still showing is closed through cGifts before the new one replaces it.
			Singleton<cGifts>.Instance.CloseGiftOpened();
		}
		openedGift = gift;
		giftOpenedView = Object.Instantiate(Resources.Load(OPENED_LAYOUT)) as GameObject;
		giftOpenedView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		giftOpenedView.transform.localPosition = Vector3.zero;
		giftOpenedView.transform.localScale = Vector3.one;
		giftRef.giftOpenedView = giftOpenedView;
		Singleton<cViewStack>.Instance.PushView(giftOpenedView, Singleton<cGifts>.Instance.CloseGiftOpened, ViewScreen.Dialog);

		rGiftOpened openedRef = giftOpenedView.GetComponent<rGiftOpened>();
		openedRef.titleLbl.text = Singleton<cLocale>.Instance.GetString(TitleKey(gift));
		openedRef.senderLbl.text = gift.SenderName;
		openedRef.rewardLbl.text = string.Join("\n", rewards.ToArray());
		Singleton<cLocale>.Instance.SetLabelString("KEY_THANK_YOU", openedRef.thankYouBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CLOSE", openedRef.closeBtnLbl);
		GIFT_TYPE type = (GIFT_TYPE)GenericHelper.IntValue(gift.Type);
		// The thank-you button appears only when there is a sender name and the package is a plain
		// gift or a supply.
		openedRef.thankYouBtn.SetActive(!string.IsNullOrEmpty(gift.SenderName) && (type == GIFT_TYPE.GIFT || type == GIFT_TYPE.SUPPLY));
	}
}
