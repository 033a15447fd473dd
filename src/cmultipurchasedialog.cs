/*
 * Shows a quantity picker for buying several units of an item and passes the chosen count to a
 * caller-supplied callback. Each Show method loads the "MultiPurchaseDlg" prefab, pushes it on
 * cViewStack with CloseAndFreeMemory as its close callback, stores the item and callback, and runs
 * Init. It then picks the currency and an upper limit, which SetSliderStepsAndLimit turns into
 * slider steps. SliderValueUpdate maps the slider position to an entry of sliderValues and updates
 * the cost and quantity labels. BuyItem hands the item and count to the callback.
 */
using UnityEngine;

public class cMultiPurchaseDialog : Singleton<cMultiPurchaseDialog>
{
	public delegate void PurchaseCallback(mIsoObjectExt item, int count);
	public PurchaseCallback purchaseCallback;
	
	/// <summary>
	/// Counts the slider can pick, one per step in ascending order. SetSliderStepsAndLimit uses
	/// only a prefix of this table, and sliderLimit caps its top entry.
	/// </summary>
	private int[] sliderValues = new int[11] {1, 2, 3, 4, 5, 10, 25, 50, 100, 150, 200};
	private int sliderLimit = 200;

	private mIsoObjectExt selectedItem;
	private int selectedCount = 1;
	private rMultiPurchaseDlg refs;
	private GameObject dialog;
	//Box image 
	private float boxX = 170f;
	private float boxY = 170f;


	protected cMultiPurchaseDialog ()
	{

	}
	
	// Show the Boost Purchase Dialog
	public void ShowBoostPurchaseDialog(mIsoObjectExt item, PurchaseCallback callback)
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);

		dialog = Object.Instantiate(Resources.Load("MultiPurchaseDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, CloseAndFreeMemory, ViewScreen.Dialog);
		selectedItem = item; 
		purchaseCallback = callback;
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		Init(dialog);
		NGUITools.SetActive(refs.attackDefenceGrp, false);
		refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		refs.slider.value = 0f;
		selectedCount = 1;
		NGUITools.SetActive(refs.diamondsGrp, true);
		NGUITools.SetActive(refs.coinsGrp, false);
		int maxLimit = 200;
		// Boost limits use the item's own OwnedCount; with MaxCount 0 or less the limit stays at
		// 200.
		if (item.MaxCount > 0) {
			maxLimit = item.MaxCount - item.OwnedCount;
		}
		// At least 1, so a full stock still gives one step of 1 and never a count of 0 or less.
		int limit = Mathf.Clamp(maxLimit, 1, 200);

		SetSliderStepsAndLimit (limit);

		refs.diamondsCost.text = item.Diamonds.ToString();
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, refs.itemImage);
		refs.itemCount.text = item.OwnedCount.ToString();
	}

	public void ShowVehiclePurchaseDialog(mIsoObjectExt item , PurchaseCallback callback)
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);
		
		dialog = Object.Instantiate(Resources.Load("MultiPurchaseDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, CloseAndFreeMemory, ViewScreen.Dialog);
		selectedItem = item; 
		purchaseCallback = callback;
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		Init(dialog);
		NGUITools.SetActive(refs.attackDefenceGrp, true);
		refs.attackCount.text = item.Attack.ToString();
		refs.defenceCount.text = item.Defense.ToString();
		refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		refs.slider.value = 0f;
		selectedCount = 1;

		// Diamonds are shown whenever the item has a diamond price, otherwise coins. The owned
		// count comes from PlayerData.ItemCounterDic rather than from the item.
		if(item.Diamonds > 0) {
			NGUITools.SetActive(refs.diamondsGrp, true);
			NGUITools.SetActive(refs.coinsGrp, false);
			refs.diamondsCost.text = selectedItem.Diamonds.ToString();
		} else {
			NGUITools.SetActive(refs.diamondsGrp, false);
			NGUITools.SetActive(refs.coinsGrp, true);
			refs.coinsCost.text = selectedItem.Coins.ToString();
		}

		refs.itemCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();

		int maxLimit = 200;
		if (item.MaxCount > 0) {
			maxLimit = item.MaxCount - Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID);
		}
		// Unlike the boost dialog there is no lower bound. A full stock gives a limit of 0 or
		// less, which SetSliderStepsAndLimit turns into a single step, and the check below then
		// disables the slider.
		int limit = Mathf.Min(maxLimit, 200);

		SetSliderStepsAndLimit (limit);

		// Check if the slider in enabled
		if(refs.slider.numberOfSteps <= 1) {
			refs.slider.enabled = false;
			refs.slider.alpha = 0.3f;
		}
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, refs.itemImage);
		refs.itemImage.transform.localScale *=  GenericHelper.GetImageScale(boxX,boxY,refs.itemImage.width,refs.itemImage.height,true);
	}

	// Shows the multiple purchase dialog for weapons and armours
	public void ShowWeaponPurchaseDialog(mIsoObjectExt item, PurchaseCallback purchaseCallback){
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);

		dialog = Object.Instantiate(Resources.Load("MultiPurchaseDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, CloseAndFreeMemory, ViewScreen.Dialog);
		selectedItem = item; 
		this.purchaseCallback = purchaseCallback;
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		Init(dialog);
		NGUITools.SetActive(refs.attackDefenceGrp, true);
		refs.attackCount.text = item.Attack.ToString();
		refs.defenceCount.text = item.Defense.ToString();
		refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		selectedCount = 1;
		
		refs.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID,item.ItemType,item.InstanceId).ToString();
		// Coins are shown whenever Coins is above 0, otherwise diamonds. Both the owned label and
		// the limit use cInventory's count.
		if(item.Coins > 0) {
			NGUITools.SetActive(refs.coinsGrp, true);
			NGUITools.SetActive(refs.diamondsGrp, false);
			refs.coinsCost.text = item.Coins.ToString();
		} else {
			NGUITools.SetActive(refs.coinsGrp, false);
			NGUITools.SetActive(refs.diamondsGrp, true);
			refs.diamondsCost.text = item.Diamonds.ToString();
		}

		int maxLimit = 200;
		if (item.MaxCount > 0) {
			maxLimit = item.MaxCount - Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID,item.ItemType,item.InstanceId);
		}
		int limit = Mathf.Min(maxLimit, 200);

		SetSliderStepsAndLimit (limit);
		
		// Check if the slider in enabled
		if(refs.slider.numberOfSteps <= 1) {
			refs.slider.enabled = false;
			refs.slider.alpha = 0.3f;
		}
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, refs.itemImage);
		refs.itemImage.transform.localScale *=  GenericHelper.GetImageScale(boxX,boxY,refs.itemImage.width,refs.itemImage.height,true);
	}
	/*
	 * 
	 * Function used to do all the initial steps before showing dialog
	 * */
	private void  Init(GameObject dialog){
		// Must run before any other use of refs, since each Show method reads refs right after
		// calling it. Five labels get a trailing colon after localizing; the buy and owned labels
		// do not.
		refs = dialog.GetComponent<rMultiPurchaseDlg>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", refs.goldLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GEMS", refs.gemsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", refs.attackLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", refs.defenceLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_QUANTITY", refs.quantityLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY", refs.buyLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", refs.ownedLbl);
		refs.goldLbl.text = refs.goldLbl.text + ":";
		refs.gemsLbl.text = refs.gemsLbl.text + ":";
		refs.defenceLbl.text = refs.defenceLbl.text + ":";
		refs.attackLbl.text = refs.attackLbl.text + ":";
		refs.quantityLbl.text = refs.quantityLbl.text + ":";
	}
	
	public void Close()
	{
		// Pops and destroys the dialog but keeps selectedItem and purchaseCallback, so BuyItem can
		// still call the callback after closing.
		Singleton<cViewStack>.Instance.PopView(dialog);
		Destroy(refs.gameObject);
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
	}
	
	private void  FreeMemory(){
		purchaseCallback = null;
		selectedItem = null;
		GenericHelper.FreeMemory(0.0f);
	}
	
	public void BuyItem()
	{
		Close();
		// FreeMemory nulls purchaseCallback and selectedItem, so the callback has to run between
		// Close and FreeMemory. selectedCount is 1 unless the slider was moved.
		purchaseCallback(selectedItem, selectedCount);
		FreeMemory();
	}
	
	public void CloseAndFreeMemory()
	{
		Close();
		FreeMemory();
	}
	
	public void SliderValueUpdate(){
		// With n steps, value times n plus one gives a 1-based step; at value 1 this overshoots by
		// one, hence the decrement. Example with 8 steps and sliderLimit 30: value 0 gives 1, and
		// sliderValues[0] is 1. Value 1 gives 8, and sliderValues[7] is 50, which is capped to 30.
		selectedCount = (int)(refs.slider.value * refs.slider.numberOfSteps)+1;
		if(refs.slider.value == 1f) {
			selectedCount--;
		}
		selectedCount =  Mathf.Min(sliderLimit, sliderValues[selectedCount - 1]);

		// The currency group the Show method activated is the one priced. Its total switches to
		// the low-currency color when the player's Gold or Gems is below it.
		if(refs.coinsGrp.activeSelf) {
			refs.coinsCost.text = (selectedCount * selectedItem.Coins).ToString();
			// Show red color if playerdata has < selectedCount fro purchasing item.
			if(Singleton<cData>.Instance.PlayerData.Gold < selectedCount * selectedItem.Coins) {
				GenericHelper.SetLessCurrencyTextColor(refs.coinsCost);
			} else {
				refs.coinsCost.color = new Color(0.23921569f, 0.12156863f, 0.023529412f);
			}
		} else {
			refs.diamondsCost.text =  (selectedCount * selectedItem.Diamonds).ToString();
			if(Singleton<cData>.Instance.PlayerData.Gems < selectedCount * selectedItem.Diamonds) {
				GenericHelper.SetLessCurrencyTextColor(refs.diamondsCost);
			} else {
				refs.diamondsCost.color = new Color(0.23921569f, 0.12156863f, 0.023529412f);
			}
		}
		// Boost quantities show total units, which is selectedCount times BoostCount.
		if(selectedItem.ItemType == 12) {
			refs.itemQuantity.text = (selectedCount * selectedItem.BoostCount).ToString();
		} else {
			refs.itemQuantity.text = selectedCount.ToString();
		}
	}

	private void SetSliderStepsAndLimit(int limit)
	{
		// Picks the first table entry at least as large as limit. Limit 30 stops at index 7 (value
		// 50), giving 8 steps and a sliderLimit of 30. A limit of 0 or below stops at index 0,
		// giving 1 step. A limit above 200 lets the loop run out, leaving 11 steps and a
		// sliderLimit of 200.
		int test = 0;
		for (test = 0 ; test < sliderValues.Length; test++) 
		{
			if (limit <= sliderValues [test]) {
				sliderLimit = limit;
				refs.slider.numberOfSteps = test + 1;
				return;
			}
		}
		sliderLimit = 200;
		refs.slider.numberOfSteps = test;
	}
}
