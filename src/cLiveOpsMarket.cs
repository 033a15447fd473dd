/*
 * Toggles and times the gem sale and item pack decorations of the main market dialog. Every method
 * reads the market's refs from cMarket and does nothing while they are null. The show methods
 * switch all of an offer's parts together and, when showing, set the label and refresh the
 * countdown. The timer methods can be called again on their own to update the remaining time.
 */
using UnityEngine;

/// <summary>
/// The time-limited offers on the market main dialog: the gem sale banner and the item pack icon,
/// each with its countdown.
/// </summary>
public class cLiveOpsMarket : Singleton<cLiveOpsMarket>
{
	protected cLiveOpsMarket()
	{
	}

	public void ShowSales(bool show)
	{
		rMainMarket marketRef = Singleton<cMarket>.Instance.marketRef;
		// Null when the market dialog is not open, so calls outside the market are harmless.
		if (marketRef == null)
		{
			return;
		}

		NGUITools.SetActive(marketRef.salesBorder.gameObject, show);
		NGUITools.SetActive(marketRef.salesBanner.gameObject, show);
		NGUITools.SetActive(marketRef.salesTimerBackground.gameObject, show);
		NGUITools.SetActive(marketRef.salesLabel.gameObject, show);
		NGUITools.SetActive(marketRef.salesTimerLabel.gameObject, show);
		NGUITools.SetActive(marketRef.gemGoldGlow.gameObject, show);
		// The twinkles follow the banner, so they disappear with the sale.
		foreach (UISprite twinkle in marketRef.gemTwinkleList)
		{
			NGUITools.SetActive(twinkle.gameObject, show);
		}

		if (show)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_SALE", marketRef.salesLabel);
			// The countdown is written only on show; hiding leaves the old text in the hidden
			// label.
			UpdateSalesTimer();
		}
	}

	public void UpdateSalesTimer()
	{
		rMainMarket marketRef = Singleton<cMarket>.Instance.marketRef;
		// Without a current sale there is no time to show, so the label keeps its last text.
		if (marketRef == null || Singleton<cData>.Instance.GameData.SalesItem == null)
		{
			return;
		}
		marketRef.salesTimerLabel.text = GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.SalesItem.RemainingTime);
	}

	public void ShowItemPack(bool show)
	{
		rMainMarket marketRef = Singleton<cMarket>.Instance.marketRef;
		if (marketRef == null)
		{
			return;
		}

		NGUITools.SetActive(marketRef.itemPackIcon.gameObject, show);
		NGUITools.SetActive(marketRef.itemPackImage.gameObject, show);
		NGUITools.SetActive(marketRef.itemPackTimerLabel.gameObject, show);
		NGUITools.SetActive(marketRef.limitedLabel.gameObject, show);
		foreach (UISprite sparkle in marketRef.itemPackSparkleList)
		{
			NGUITools.SetActive(sparkle.gameObject, show);
		}

		if (show)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_LIMITED", marketRef.limitedLabel);
			UpdateItemPackTimer();
		}
	}

	public void UpdateItemPackTimer()
	{
		rMainMarket marketRef = Singleton<cMarket>.Instance.marketRef;
		mItemPack itemPack = Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack;
		// The item pack is read fresh each call, so once it is cleared the label stops updating.
		if (marketRef == null || itemPack == null)
		{
			return;
		}
		marketRef.itemPackTimerLabel.text = GenericHelper.getTimerStringValue(itemPack.RemainingTime);
	}
}
