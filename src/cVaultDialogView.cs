/*
 * Shows one vault dialog for a single item, a bulk purchase or an item-less gold cost, and keeps
 * the item, count and callbacks until UseVault or Close. Open replaces any dialog already up,
 * builds the prefab under the dialogs root, pushes it on the view stack with Close as its back
 * handler, and fills in the amount the vault must cover. UseVault hands the kept state to the bulk
 * callback if one was given, otherwise to the single one; Close alone calls neither.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers to pay the part of a gold price that the player's pocket gold does not cover from the
/// vault (bank coins). The purchase goes on through the callback only when the player agrees.
/// </summary>
public class cVaultDialogView : Singleton<cVaultDialogView>
{
	public delegate void PurchaseCallback(mIsoObjectExt item);
	public delegate void BulkPurchaseCallback(mIsoObjectExt item, int count);

	private GameObject dialog;
	private rVaultDialog refs;
	private mIsoObjectExt selectedItem;
	private int selectedCount;
	private PurchaseCallback purchaseCallback;
	private BulkPurchaseCallback bulkPurchaseCallback;

	protected cVaultDialogView()
	{
	}

	public void Show(mIsoObjectExt item, PurchaseCallback callback)
	{
		Open(item, 1, item.Coins, callback, null);
	}

	public void ShowBulkPurchase(mIsoObjectExt item, int count, BulkPurchaseCallback callback)
	{
		// The cost is the unit price times the count, e.g. 50 coins for 4 items gives 200.
		Open(item, count, item.Coins * count, null, callback);
	}

	/// <summary>
	/// Enhancement and evolution cost gold but have no item; the callback gets null.
	/// </summary>
	public void ShowEnhanceEvolveVaultDialog(int cost, PurchaseCallback callback)
	{
		Open(null, 1, cost, callback, null);
	}

	private void Open(mIsoObjectExt item, int count, int cost, PurchaseCallback callback, BulkPurchaseCallback bulkCallback)
	{
		if (dialog != null)
		{
			// Closing first pops the old view and drops its callbacks, so only the newest request
			// can reach its callback.
			Close();
		}

		selectedItem = item;
		selectedCount = count;
		purchaseCallback = callback;
		bulkPurchaseCallback = bulkCallback;

		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);
		dialog = Instantiate(Resources.Load("VaultDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rVaultDialog>();

		// Pocket gold is spent first; the vault pays the rest.
		int gold = Singleton<cData>.Instance.PlayerData.Gold;
		// Example: a cost of 500 with 120 pocket gold asks 380 from the vault; with 600 gold the
		// Max keeps it at 0 instead of -100.
		int fromVault = Mathf.Max(0, cost - gold);
		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags.Add("FMT_AMOUNT", fromVault.ToString());
		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULT", refs.titleLabel);
		refs.messageLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_USE_VAULT_COINS", tags);
		refs.costLabel.text = cost.ToString();
		refs.goldLabel.text = gold.ToString();
		refs.vaultLabel.text = Singleton<cData>.Instance.PlayerData.BankCoins.ToString();
		Singleton<cLocale>.Instance.SetLabelString("KEY_USE_VAULT", refs.useVaultButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CANCEL", refs.cancelButtonLabel);
	}

	public void UseVault()
	{
		// Copied to locals because Close nulls these fields, and a callback that opens another
		// vault dialog would overwrite them.
		mIsoObjectExt item = selectedItem;
		int count = selectedCount;
		PurchaseCallback callback = purchaseCallback;
		BulkPurchaseCallback bulkCallback = bulkPurchaseCallback;
		Close();

		// Open sets at most one of the two callbacks, so only one runs.
		if (bulkCallback != null)
		{
			bulkCallback(item, count);
		}
		else if (callback != null)
		{
			callback(item);
		}
	}

	public void Close()
	{
		// A call with no dialog open does nothing, so a second Close cannot pop another view or
		// hide the blocker.
		if (dialog == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(dialog);
		Destroy(dialog);
		dialog = null;
		refs = null;
		selectedItem = null;
		purchaseCallback = null;
		bulkPurchaseCallback = null;
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
	}
}
