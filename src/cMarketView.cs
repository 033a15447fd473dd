/*
 * Loads, shows, hides and destroys the main market menu. InstantiateMarket fetches the "Market"
 * view from cViewCache only while menu is null and stores its rMainMarket component in
 * cMarket.marketRef. Every other method here reads that component, so InstantiateMarket must run
 * first. CloseMarketMainDialog destroys the object and clears menu so the next InstantiateMarket
 * loads it again, whereas Disable and Enable only toggle it.
 */
using UnityEngine;


public class cMarketView : Singleton<cMarketView>
{
	public GameObject menu;

	protected cMarketView ()
	{

	}
	
	/// <summary>
	/// Writes localized text into the seven title and tab labels held by marketRef; OpenMainDialog
	/// calls it on every open.
	/// </summary>
	private void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_MARKET", Singleton<cMarket>.Instance.marketRef.marketMainDlgTitle);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALTAR_OF_HEROES_SMALL", Singleton<cMarket>.Instance.marketRef.marketMainDlgAltarLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY", Singleton<cMarket>.Instance.marketRef.marketMainDlgArmyLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BASE", Singleton<cMarket>.Instance.marketRef.marketMainDlgBaseLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GEM_GOLD", Singleton<cMarket>.Instance.marketRef.marketMainDlgDiamondsLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_POTIONS", Singleton<cMarket>.Instance.marketRef.marketMainDlgBoostsLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP", Singleton<cMarket>.Instance.marketRef.marketMainDlgVIPLabel);
	}
	
	
	
	public void InstantiateMarket()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
		// The view is fetched only when none is held, while the HUD menu blocker above is
		// activated on every call. The fetched menu is parented to the HUD camera with its local
		// position and scale reset.
		if(menu == null)
		{
			menu = Singleton<cViewCache>.Instance.GetView("Market");
			Singleton<cMarket>.Instance.marketRef = menu.GetComponent<rMainMarket>();
			menu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			menu.transform.localPosition = Vector3.zero;
			menu.transform.localScale = Vector3.one;
		}
	}
	
	public void OpenMainDialog()
	{
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.marketMenu, true);
		// cMarket.CloseMarketMainDialog is registered as the view's close callback. The sales
		// panel is shown only when a SalesItem exists with RemainingTime above zero, and the
		// item-pack panel likewise for CurrentlyEnabledItemPack.
		Singleton<cViewStack>.Instance.PushView(menu, Singleton<cMarket>.Instance.CloseMarketMainDialog, ViewScreen.FullScreenBlurr);
		Initialize();
		if (Singleton<cData>.Instance.GameData.SalesItem!=null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime>0)
		{
			Singleton<cLiveOpsMarket>.Instance.ShowSales(true);
		}
		if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack!=null && Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack.RemainingTime>0)
		{
			Singleton<cLiveOpsMarket>.Instance.ShowItemPack(true);
		}
	}
	
	public void CloseMarketMainDialog()
	{
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		// menu is nulled so that InstantiateMarket fetches a fresh view. The object is destroyed
		// through marketRef because that component was taken from the fetched view.
		menu = null;
		Object.Destroy(Singleton<cMarket>.Instance.marketRef.gameObject);
		Singleton<cHUD>.Instance.EnableHud();
		GenericHelper.FreeMemory(0.0f);
	}
	
	public void DisableMarketMainDialog()
	{
		// Hides the menu and the live-ops panels but keeps the object and marketRef alive, so
		// EnableMarketMainDialog can show them again. The panels are hidden under the same
		// conditions OpenMainDialog uses to show them.
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		if (Singleton<cData>.Instance.GameData.SalesItem!=null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime>0)
		{
			Singleton<cLiveOpsMarket>.Instance.ShowSales(false);
		}
		if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack!=null && Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack.RemainingTime>0)
		{
			Singleton<cLiveOpsMarket>.Instance.ShowItemPack(false);
		}
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.marketMenu, false);
	}
	
	public void EnableMarketMainDialog()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.blocker, true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.marketMenu, true);
		if (Singleton<cData>.Instance.GameData.SalesItem!=null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime>0)
		{
			Singleton<cLiveOpsMarket>.Instance.ShowSales(true);
		}
		if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack!=null && Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack.RemainingTime>0)
		{
			Singleton<cLiveOpsMarket>.Instance.ShowItemPack(true);
		}
	}
}
