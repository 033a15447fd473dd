/*
 * Runs the quantity dialog for selling an inventory item. The player picks a count on a slider
 * that steps through a fixed table of amounts, capped at the number owned, and sees the total
 * price in coins. On sell, the caller's callback gets the item and count, then the dialog closes.
 * ShowInventorySellDialog must run first, because it creates the dialog, fills refs through Init
 * and stores the item and callback that SliderValueUpdate, SellItem and Close rely on. Close pops
 * the view, destroys the dialog and clears the callback and item.
 */
using System;
using UnityEngine;

public class cMultiSellDlg : Singleton<cMultiSellDlg>
{
	public delegate void SellCallback(mIsoObjectExt item, int count);
	
	public cMultiSellDlg.SellCallback sellCallback;
	
	private mIsoObjectExt selectedItem;
	
	private rMultiSellDlg refs;
	
	private GameObject dialog;
	
	/// <summary>
	/// Quantity choices in slider order: the slider's 1-based step index k selects
	/// sliderValues[k-1], then sliderLimit caps it.
	/// </summary>
	private int[] sliderValues = new int[]
	{
		1,
		2,
		3,
		4,
		5,
		10,
		25,
		50,
		100,
		150,
		200
	};
	
	/// <summary>
	/// Largest count that can be chosen, set by SetSliderStepsAndLimit to the owned count, or to
	/// 200 when more than the last table entry is owned.
	/// </summary>
	private int sliderLimit = 1;
	
	private int selectedCount = 1;
	
	private float boxX = 170f;
	
	private float boxY = 170f;
	
	protected cMultiSellDlg()
	{
	}
	
	public void ShowInventorySellDialog(mIsoObjectExt item, cMultiSellDlg.SellCallback callback)
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);
		this.dialog = (UnityEngine.Object.Instantiate(Resources.Load("MultiSellDlg")) as GameObject);
		// Close is registered as the view's close action, so leaving through the view stack runs
		// the same teardown as the close button.
		Singleton<cViewStack>.Instance.PushView(this.dialog, new Action(this.Close), ViewScreen.Dialog);
		this.selectedItem = new mIsoObjectExt();
		this.selectedItem = item;
		// For types 6 and 7, the matching weapon or armor entry from game data replaces the passed
		// item, so prices are read from that entry; the passed InstanceId is copied onto it below.
		if (item.ItemType == 6)
		{
			this.selectedItem = (mIsoObjectExt)GenericHelper.GetObject(item.ItemID.ToString(), Singleton<cData>.Instance.GameData.WeaponItems);
		}
		else if (item.ItemType == 7)
		{
			this.selectedItem = (mIsoObjectExt)GenericHelper.GetObject(item.ItemID.ToString(), Singleton<cData>.Instance.GameData.ArmorItems);
		}
		this.selectedItem.InstanceId = item.InstanceId;
		this.sellCallback = callback;
		this.dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		this.dialog.transform.localPosition = Vector3.zero;
		this.dialog.transform.localScale = Vector3.one;
		this.Init(this.dialog);
		this.refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		this.refs.slider.value = 0f;
		this.refs.defenceCount.text = item.Defense.ToString();
		this.refs.attackCount.text = item.Attack.ToString();
		NGUITools.SetActive(this.refs.diamondsGrp, false);
		NGUITools.SetActive(this.refs.coinsGrp, true);
		this.selectedCount = 1;
		if (this.selectedItem.Coins > 0)
		{
			// Per-unit sell price is Coins × SellBuyRatio / 100, truncated; for example Coins 250
			// with ratio 40 gives 100, and the shown total is selectedCount × 100.
			int num = (int)((double)this.selectedItem.Coins * Singleton<cData>.Instance.GameData.SellBuyRatio / 100.0);
			this.refs.coinsCost.text = (this.selectedCount * num).ToString();
		}
		else if (this.selectedItem.Diamonds > 0)
		{
			// Diamond-priced items are also sold for coins: Diamonds × SellBuyRatio ×
			// DiamondToCoinRatio / 100, truncated.
			int num2 = (int)((double)this.selectedItem.Diamonds * Singleton<cData>.Instance.GameData.SellBuyRatio * Singleton<cData>.Instance.GameData.DiamondToCoinRatio / 100.0);
			this.refs.coinsCost.text = (this.selectedCount * num2).ToString();
		}
		int num3 = 0;
		// Type 20 carries its owned count on the item itself; other types are counted in the
		// inventory by ID, type and instance.
		if (item.ItemType == 20)
		{
			num3 = item.OwnedCount;
		}
		else
		{
			num3 = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId);
		}
		this.refs.itemCount.text = num3.ToString();
		int limit = num3;
		this.SetSliderStepsAndLimit(limit);
		// With one or no items owned, the slider is disabled and dimmed, so the count stays at 1.
		if (num3 <= 1)
		{
			this.refs.slider.enabled = false;
			this.refs.slider.alpha = 0.3f;
		}
		this.refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, this.refs.itemImage);
		this.refs.itemImage.transform.localScale *= GenericHelper.GetImageScale(this.boxX, this.boxY, (float)this.refs.itemImage.width, (float)this.refs.itemImage.height, true);
	}
	
	private void Init(GameObject dialog)
	{
		this.refs = dialog.GetComponent<rMultiSellDlg>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", this.refs.goldLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GEMS", this.refs.gemsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", this.refs.attackLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", this.refs.defenceLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_QUANTITY", this.refs.quantityLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELL", this.refs.sellLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", this.refs.ownedLbl);
		// Colons are appended after localization sets the text, so the SetLabelString calls must
		// come first.
		this.refs.goldLbl.text += ":";
		this.refs.gemsLbl.text += ":";
		this.refs.defenceLbl.text += ":";
		this.refs.attackLbl.text += ":";
		this.refs.quantityLbl.text += ":";
	}
	
	public void Close()
	{
		Singleton<cViewStack>.Instance.PopView(this.dialog);
		UnityEngine.Object.Destroy(this.refs.gameObject);
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
		this.sellCallback = null;
		this.selectedItem = null;
		GenericHelper.FreeMemory(0f);
	}
	
	public void SellItem()
	{
		// The callback runs before Close, because Close nulls both sellCallback and selectedItem.
		this.sellCallback(this.selectedItem, this.selectedCount);
		this.Close();
	}
	
	public void SliderValueUpdate()
	{
		// Turns the slider value from 0 to 1 into a 1-based step index: steps × value + 1, with
		// the extra 1 removed at the top end. For example, with 6 steps and value 0.4 this gives
		// (int)2.4 + 1 = 3, which selects 3; value 1 gives 6, which selects 10.
		this.selectedCount = (int)((float)this.refs.slider.numberOfSteps * this.refs.slider.value) + 1;
		if (this.refs.slider.value == 1f)
		{
			this.selectedCount--;
		}
		// The cap applies at the top step: if 7 are owned, 6 steps are used and the last step
		// gives min(7, 10) = 7.
		this.selectedCount = Mathf.Min(this.sliderLimit, this.sliderValues[this.selectedCount - 1]);
		if (this.selectedItem.Coins > 0)
		{
			int num = (int)((double)this.selectedItem.Coins * Singleton<cData>.Instance.GameData.SellBuyRatio / 100.0);
			this.refs.coinsCost.text = (this.selectedCount * num).ToString();
		}
		else
		{
			int num2 = (int)((double)this.selectedItem.Diamonds * Singleton<cData>.Instance.GameData.SellBuyRatio * Singleton<cData>.Instance.GameData.DiamondToCoinRatio / 100.0);
			this.refs.coinsCost.text = (this.selectedCount * num2).ToString();
		}
		this.refs.itemQuantity.text = this.selectedCount.ToString();
	}
	
	private void SetSliderStepsAndLimit(int limit)
	{
		// Picks the first table entry at or above the owned count and uses its index + 1 as the
		// step count. Owning 7 stops at 10 (index 5), giving 6 steps and a limit of 7.
		for (int i = 0; i < this.sliderValues.Length; i++)
		{
			if (limit <= this.sliderValues[i])
			{
				this.sliderLimit = limit;
				this.refs.slider.numberOfSteps = i + 1;
				return;
			}
		}
		// Owning more than 200 uses all 11 steps and caps the count at 200.
		this.sliderLimit = 200;
		this.refs.slider.numberOfSteps = this.sliderValues.Length;
	}
}
