/*
 * Opens the vault dialog once, parents it to the HUD camera and pushes it on the view stack with
 * Close as its back action. It shows the vault and pocket gold as they stand at that moment. While
 * the dialog is open, cIso.isUIOpen is set and the vault notification is hidden. Close removes the
 * view and clears the flag, and a repeated Open or Close does nothing.
 */
using UnityEngine;

/// <summary>
/// The vault: gold kept safe apart from the pocket gold. Market prices that pocket gold does not
/// cover can be paid from it.
/// </summary>
public class cVault : Singleton<cVault>
{
	private GameObject vaultView;
	private rVault refs;

	protected cVault()
	{
	}

	public void Open()
	{
		if (vaultView != null)
		{
			return;
		}

		vaultView = Instantiate(Resources.Load("Vault")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(vaultView, Close, ViewScreen.Dialog);
		vaultView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		vaultView.transform.localPosition = Vector3.zero;
		vaultView.transform.localScale = Vector3.one;
		refs = vaultView.GetComponent<rVault>();
		Singleton<cIso>.Instance.isUIOpen = true;
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.vaultNotification, false);

		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULT", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULT_DESC", refs.descriptionLabel);
		refs.vaultCoinsLabel.text = Singleton<cData>.Instance.PlayerData.BankCoins.ToString();
		refs.goldLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
	}

	public void Close()
	{
		if (vaultView == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(vaultView);
		Destroy(vaultView);
		vaultView = null;
		refs = null;
		Singleton<cIso>.Instance.isUIOpen = false;
	}
}
