/*
 * Opens the full-screen VIP dialog. It instantiates the Vip prefab, publishes its rVipMarket
 * references through cVip and pushes the dialog on the view stack with cVip's close handler. It
 * then selects the main tab, writes the gold and gem totals to the header and opens cVipMain.
 * CloseVipDlg closes the tabs, destroys the dialog and re-enables the market main dialog.
 */
using UnityEngine;

public class cVipView : Singleton<cVipView>
{
	public GameObject vipDialog;

	protected cVipView()
	{
	}

	void Initialize()
	{
		Singleton<cVip>.Instance.vipMarketRefs.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cVip>.Instance.vipMarketRefs.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
	}


	public void Open()
	{
		vipDialog = Instantiate(Resources.Load("Vip")) as GameObject;
		// This must happen before Initialize and the tab views run, because they read these
		// references.
		Singleton<cVip>.Instance.vipMarketRefs = vipDialog.GetComponent<rVipMarket>();

		Singleton<cViewStack>.Instance.PushView(vipDialog, Singleton<cVip>.Instance.CloseVipDlg, ViewScreen.FullScreenBlurr);
		vipDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		vipDialog.transform.localPosition = Vector3.zero;
		vipDialog.transform.localScale = Vector3.one;

		Singleton<cVip>.Instance.currentTab = cVip.CurrentTab.vipMain;

		Initialize ();

		Singleton<cVipMain>.Instance.Open ();
	}

	//Handler for backbutton
	public void CloseVipDlg()
	{
		//Close all tabs.
		CloseTab();

		// The menu blocker is disabled on the next frame rather than immediately.
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		
		//Destroy the vip Dlg.
		Destroy(Singleton<cVip>.Instance.vipMarketRefs.gameObject);
		

		Singleton<cMarket> .Instance.EnableMarketMainDialog ();
	}

	public void CloseTab()
	{
		Singleton<cVip>.Instance.CloseTab();
	}

	/// <summary>
	/// Refreshs the labels.
	/// </summary>
	public void RefreshLabels()
	{
		// Rewrites the header totals from the current player data, using the same formatting as
		// Initialize.
		Singleton<cVip>.Instance.vipMarketRefs.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cVip>.Instance.vipMarketRefs.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
	}

}
