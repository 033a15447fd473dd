using UnityEngine;

/// <summary>
/// Quantity picker for recruiting soldiers: the slider picks how many, the total price follows,
/// and Buy hands the count to the purchase callback.
/// </summary>
public class cBuySoldiersDlg : Singleton<cBuySoldiersDlg>
{
	public delegate void PurchaseCallback(int count);
	public PurchaseCallback purchaseCallback;

	private int[] sliderValues = new int[11] {1, 2, 3, 4, 5, 10, 25, 50, 100, 150, 200};
	private int selectedCount = 1;
	private rMultiPurchaseDlg refs;
	private GameObject dialog;

	protected cBuySoldiersDlg()
	{
	}

	public void ShowArmyPurchaseDialog(PurchaseCallback callback)
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);
		dialog = Object.Instantiate(Resources.Load("BuySoldiersDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rMultiPurchaseDlg>();
		purchaseCallback = callback;

		Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIERS", refs.itemName);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", refs.goldLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_QUANTITY", refs.quantityLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY", refs.buyLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", refs.ownedLbl);
		refs.goldLbl.text = refs.goldLbl.text + ":";
		refs.quantityLbl.text = refs.quantityLbl.text + ":";

		NGUITools.SetActive(refs.attackDefenceGrp, false);
		NGUITools.SetActive(refs.diamondsGrp, false);
		NGUITools.SetActive(refs.coinsGrp, true);
		refs.itemCount.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		refs.slider.numberOfSteps = sliderValues.Length;
		refs.slider.value = 0f;
		SliderValueUpdate();
	}

	/// <summary>
	/// Same mapping as the other quantity dialogs: the slider position picks a step, the step a
	/// value of sliderValues.
	/// </summary>
	public void SliderValueUpdate()
	{
		int step = (int)(refs.slider.value * refs.slider.numberOfSteps) + 1;
		if (refs.slider.value == 1f)
		{
			step--;
		}
		selectedCount = sliderValues[Mathf.Clamp(step, 1, sliderValues.Length) - 1];

		int price = selectedCount * Singleton<cData>.Instance.GameData.SoldierPrice;
		refs.coinsCost.text = price.ToString();
		if (Singleton<cData>.Instance.PlayerData.Gold < price)
		{
			GenericHelper.SetLessCurrencyTextColor(refs.coinsCost);
		}
		else
		{
			refs.coinsCost.color = new Color(0.23921569f, 0.12156863f, 0.023529412f);
		}
		refs.itemQuantity.text = selectedCount.ToString();
	}

	/// <summary>
	/// The dialog closes before the callback, which may open the vault or need-gold dialog.
	/// </summary>
	public void BuySoldiers()
	{
		PurchaseCallback callback = purchaseCallback;
		int count = selectedCount;
		Close();
		if (callback != null)
		{
			callback(count);
		}
	}

	public void Close()
	{
		if (dialog == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(dialog);
		Destroy(dialog);
		dialog = null;
		refs = null;
		purchaseCallback = null;
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
	}
}
