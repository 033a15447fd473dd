/*
 * Tracks which market screen is active and routes open, refresh and close requests to that
 * screen's controller. Open records currentMarket and sets isOpeningFromOutside when the market is
 * entered straight into a sub-market. That flag later decides whether closing pops the main view
 * from cViewStack, and whether EnableMarketMainDialog goes back to the main dialog or closes
 * everything. CloseMarketMainDialog clears isOpen, currentMarket and the flag, then destroys
 * marketRef's game object, so the next Open instantiates the market again.
 */
using UnityEngine;

public class cMarket : Singleton<cMarket>
{	
	protected cMarket (){}

	//-----------------------------------

	public enum MarketType
	{
		none = 0,
		mainDialog = 1,
		baseMarket = 2,
		expansionMarket = 3,
		armyMarket = 4,
		vipMarket = 5,
		premiumMarket = 6
	}	

	public MarketType currentMarket = MarketType.none;
	public bool isOpeningFromOutside = false;
	public bool isOpen = false;
	
	public rMainMarket marketRef;
	//----------------------
	public void DisableMarketMainDialog()
	{
		Singleton<cMarketView>.Instance.DisableMarketMainDialog();
	}
	//---------------------------
	public void Open(MarketType type)
	{
		Singleton<cMarketView>.Instance.InstantiateMarket();
		isOpen = true;
		// && binds tighter than ||, so the flag is set when a sub-market opens from the none
		// state, and stays set once true. From none to armyMarket gives true; from mainDialog to
		// armyMarket gives false.
		if (currentMarket == MarketType.none && type != MarketType.mainDialog || isOpeningFromOutside)
			isOpeningFromOutside = true;
		else
			isOpeningFromOutside = false;
		
		// Each type first records currentMarket, which RefreshLabels and CloseCurrentMarketTab
		// later switch on. Premium is the only sub-market that leaves the main dialog enabled.
		if (type == MarketType.mainDialog)
		{
			currentMarket = MarketType.mainDialog;
			OpenMenuDialog();
		}
		else if (type == MarketType.armyMarket)
		{
			currentMarket = MarketType.armyMarket;
			DisableMarketMainDialog ();
			Singleton<cArmyMarket>.Instance.OpenArmyMarket();
		}
		else if (type == MarketType.baseMarket)
		{
			currentMarket = MarketType.baseMarket;
			Singleton<cBase>.Instance.OpenBaseDlg();
			DisableMarketMainDialog();
		}
		else if (type == MarketType.expansionMarket)
		{
			currentMarket = MarketType.expansionMarket;
			DisableMarketMainDialog();
			Singleton<cExpansions>.Instance.OpenExpansionDlg();
		}
		else if (type == MarketType.vipMarket)
		{
			currentMarket = MarketType.vipMarket;
			DisableMarketMainDialog();
			Singleton<cVip>.Instance.OpenVipDialog();
		}
		else if (type == MarketType.premiumMarket)
		{
			currentMarket = MarketType.premiumMarket;
			Singleton<cPremiumMarketView>.Instance.Open(true, cPremiumMarketView.Tab.Gems,false);
		}
	}
	//-----------------------
	public void OpenMenuDialog()
	{
		Singleton<cIso>.Instance.isUIOpen = true;
		Singleton<cData>.Instance.GameData.PurchaseFromVault = 0; // reset the purchase from vault flag
		Singleton<cHUD>.Instance.DisableHud();
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.blocker,true);
		Singleton<cMarketView>.Instance.OpenMainDialog();
	}
	//---------------------------
	public void CloseMarketMainDialog()
	{
		if(!isOpeningFromOutside)
		{
			// The main menu view was pushed only when the market began at the main dialog, so it
			// is popped only then.
			Singleton<cViewStack>.Instance.PopView(Singleton<cMarketView>.Instance.menu);
		}
		
		// Must run before currentMarket is reset below, because CloseCurrentMarketTab picks the
		// tab to close from it.
		CloseCurrentMarketTab();
		Singleton<cMarketView>.Instance.CloseMarketMainDialog();
		
		Singleton<cIso>.Instance.isUIOpen = false;
		isOpen = false;
		currentMarket = MarketType.none;

		GenericHelper.FreeMemory();
		// The market object is destroyed on every close, so marketRef must be rebuilt by Open's
		// InstantiateMarket before it is used again.
		Destroy (marketRef.gameObject);

		//------  Open previous army tab if applicable---//
		if (isOpeningFromOutside && Singleton<cArmyMarket>.Instance.openTab != cArmyMarket.CurrentTab.None && 
			Singleton<cArmyMarket>.Instance.openTab != cArmyMarket.CurrentTab.soldiers)
		{
			Singleton<cIso>.Instance.ResetModes();
			Singleton<cStats>.Instance.ShowStatsView();
		}
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.None;
		
		isOpeningFromOutside = false;
	}
	//-------------------
	public void ItemPackTapped()
	{
		Singleton<cItemPack>.Instance.Open(true);
	}
	//----------------------------
	public void EnableMarketMainDialog()
	{
		// A market entered from outside has no main dialog to go back to, so returning from a
		// sub-market closes the market entirely.
		if (isOpeningFromOutside)
		{
			CloseMarketMainDialog();
		}
		else
		{
			currentMarket = MarketType.mainDialog;
			Singleton<cMarketView>.Instance.EnableMarketMainDialog();
		}
	}
	//-----------------
	public void RefreshLabels()
	{
		// The main dialog, premium and none states have no labels to refresh here.
		if (currentMarket == MarketType.armyMarket)
			Singleton<cArmyMarket>.Instance.RefreshLabels();
		else if (currentMarket == MarketType.baseMarket)
			Singleton<cBase>.Instance.RefreshLabels();
		else if (currentMarket == MarketType.expansionMarket)
			Singleton<cExpansions>.Instance.RefreshLabels();
		else if (currentMarket == MarketType.vipMarket)
			Singleton<cVip>.Instance.RefreshLabels();
	}
	
	//------------------------
	public void CloseCurrentMarketTab()
	{
		if (currentMarket == MarketType.armyMarket)
			Singleton<cArmyMarket>.Instance.CloseTab();
		else if (currentMarket == MarketType.baseMarket)
			Singleton<cBase>.Instance.CloseTab();
		else if (currentMarket == MarketType.expansionMarket)
			Singleton<cExpansions>.Instance.CloseTab();
		else if (currentMarket == MarketType.vipMarket)
			Singleton<cVip>.Instance.CloseTab();
	}
}
