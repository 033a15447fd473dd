/*
 * Controls the army market dialog and its four tabs. OpenArmyMarket binds armyMarketRef from the
 * market's army menu and pushes the menu on the view stack with BackToMain as its back action. It
 * then has cArmyMarketView show the menu, and that view calls OpenCurrentArmyMarket to open
 * openTab. Each Open*Market method closes the tab named by currentTab, sets currentTab, restyles
 * the tab buttons in SelectTab and opens that tab's controller. cArmyMarketView resets currentTab
 * to None when the dialog closes, so the next opening starts the tab again.
 */
using UnityEngine;

public class cArmyMarket : Singleton<cArmyMarket>
{
    public enum CurrentTab
    {
        None,
        soldiers,
        weapons,
        armours,
        vehicles
    }

    /// <summary>
    /// currentTab is the tab now shown. openTab is the tab chosen when the dialog opens.
    /// </summary>
    public CurrentTab currentTab = CurrentTab.None;
    public CurrentTab openTab = CurrentTab.None;
    string selectedTabName = "tabSelected";
    string normalTabName = "tabUnselected";
    private bool isCalledFromJobs;

    protected cArmyMarket()
    {
       
    }

    /// <summary>
    /// This is null until OpenArmyMarket runs. SelectTab, cArmyMarketView and cArmyEquipmentView
    /// all read their widgets through it.
    /// </summary>
    public rArmyMarket armyMarketRef;
    public void OpenArmyMarket()
    {
        // This must be assigned before OpenArmyDlg, whose Initialize and RefreshLabels read it.
        armyMarketRef = Singleton<cMarket>.Instance.marketRef.armyMenu.GetComponent<rArmyMarket>();
        Singleton<cViewStack>.Instance.PushView(Singleton<cMarket>.Instance.marketRef.armyMenu, BackToMain, ViewScreen.FullScreenBlurr);
        Singleton<cArmyMarketView>.Instance.OpenArmyDlg();

        if (Singleton<cMarket>.Instance.isOpeningFromOutside)
        {
            Singleton<cHUD>.Instance.DisableHud();
        }

        // OpenArmyDlg has already called OpenCurrentArmyMarket. Here the soldiers tab is already
        // current, so this second call only refreshes the cSoldiersView labels.
        if (!Singleton<cMarket>.Instance.isOpeningFromOutside && openTab == CurrentTab.soldiers)
        {
            OpenCurrentArmyMarket();
        }
	}

    public void OpenCurrentArmyMarket()
    {
        // An openTab of None reaches the default case, logs, and opens nothing.
        switch (openTab)
        {
            case CurrentTab.soldiers:
                OpenSoldiersMarket();
                break;

            case CurrentTab.weapons:
                OpenWeaponsMarket();
                break;

            case CurrentTab.armours:
                OpenArmoursMarket();
                break;

            case CurrentTab.vehicles:
                OpenVehiclesMarket();
                break;

            default:
                Debug.LogError("Invalid Tab :: "+currentTab);
                break;
        }
    }

    public void CloseArmyDlg()
    {    
        Singleton<cArmyMarketView>.Instance.CloseArmyDlg();


        // The HUD is enabled again only when OpenArmyMarket disabled it, that is, when the market
        // was opened from outside.
        if (Singleton<cMarket>.Instance.isOpeningFromOutside)
        {
            Singleton<cHUD>.Instance.EnableHud();
        }
        GenericHelper.FreeMemory();
    }

    /// <summary>
    /// Closes the controller of the tab named by currentTab and does nothing for None. It does not
    /// reset currentTab; callers do that.
    /// </summary>
    public void CloseTab()
    {
        if (currentTab == CurrentTab.soldiers)
        {
            Singleton<cSoldiers>.Instance.Close();
        }
        else if (currentTab == CurrentTab.weapons)
        {
            Singleton<cWeapons>.Instance.Close();
        }
        else if (currentTab == CurrentTab.armours)
        {
            Singleton<cArmours>.Instance.Close();
        }
        else if (currentTab == CurrentTab.vehicles)
        {
            Singleton<cVehicles>.Instance.Close();
        }
    }

    public void OpenSoldiersMarket()
    {
        // Choosing soldiers again refreshes its labels. The other tabs return without doing
        // anything when chosen again.
        if (currentTab == CurrentTab.soldiers)
        {
            Singleton<cSoldiersView>.Instance.RefreshLabels();
            return;
        }

        // CloseTab must run while currentTab still names the old tab. Setting currentTab first
        // would close the new tab instead.
        CloseTab();
        currentTab = CurrentTab.soldiers;
        SelectTab();
        Singleton<cSoldiers>.Instance.Open();
    }

	public void OpenWeaponsMarket()
	{
		if (currentTab == CurrentTab.weapons)
		{
			return;
		}

		CloseTab();
		currentTab = CurrentTab.weapons;
		SelectTab();
		Singleton<cWeapons>.Instance.Open();
	}

	public void OpenArmoursMarket()
	{
		if (currentTab == CurrentTab.armours)
		{
			return;
		}

        CloseTab();
        currentTab = CurrentTab.armours;
		SelectTab();
		Singleton<cArmours>.Instance.Open();
	}

	public void OpenVehiclesMarket()
	{
		if (currentTab == CurrentTab.vehicles)
		{
			return;
		}

        CloseTab();
        currentTab = CurrentTab.vehicles;
        SelectTab();
		Singleton<cVehicles>.Instance.Open();
	}

	/// <summary>
	/// The equipment view recolours prices only if gold or gems changed since its last pricing.
	/// </summary>
	public void RefreshLabels()
	{
		Singleton<cArmyMarketView>.Instance.RefreshLabels();
		Singleton<cArmyEquipmentView>.Instance.RefreshLabels();
	}

	/// <summary>
	/// This is the back action registered with the view stack in OpenArmyMarket.
	/// </summary>
	public void BackToMain()
    {
        Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
        Singleton<cHubHUD>.Instance.HideHubHUDAndMap(false);
        Singleton<cArmyMarketView>.Instance.BackToMain();
        GenericHelper.FreeMemory();
    }

     public void DisableArmyMarket()
     {
         Singleton<cArmyMarketView>.Instance.DisableArmyMarket();
     }

	/// <summary>
	/// Marks one tab as selected and the other three as unselected. If currentTab is None, the tabs
	/// keep their previous look.
	/// </summary>
	public void SelectTab()
	{
        if (currentTab == CurrentTab.soldiers)
        {
            armyMarketRef.soldiersTab.normalSprite = selectedTabName;
            armyMarketRef.weaponsTab.normalSprite = normalTabName;
            armyMarketRef.armoursTab.normalSprite = normalTabName;
            armyMarketRef.vehiclesTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(armyMarketRef.soldiersTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.weaponsTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.armoursTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.vehiclesTabLabel);
        }
        else if (currentTab == CurrentTab.weapons)
        {
            armyMarketRef.weaponsTab.normalSprite = selectedTabName;
            armyMarketRef.soldiersTab.normalSprite = normalTabName;
            armyMarketRef.armoursTab.normalSprite = normalTabName;
            armyMarketRef.vehiclesTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(armyMarketRef.weaponsTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.soldiersTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.armoursTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.vehiclesTabLabel);
        }
        else if (currentTab == CurrentTab.armours)
        {
            armyMarketRef.armoursTab.normalSprite = selectedTabName;
            armyMarketRef.weaponsTab.normalSprite = normalTabName;
            armyMarketRef.soldiersTab.normalSprite = normalTabName;
            armyMarketRef.vehiclesTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(armyMarketRef.armoursTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.weaponsTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.soldiersTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.vehiclesTabLabel);
        }
        else if (currentTab == CurrentTab.vehicles)
        {
            armyMarketRef.vehiclesTab.normalSprite = selectedTabName;
            armyMarketRef.weaponsTab.normalSprite = normalTabName;
            armyMarketRef.armoursTab.normalSprite = normalTabName;
            armyMarketRef.soldiersTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(armyMarketRef.vehiclesTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.weaponsTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.armoursTabLabel);
            GenericHelper.SetUnselectedTabTextColor(armyMarketRef.soldiersTabLabel);
        }
    }

    public void RedirectToInventory()
    {
        Singleton<cInventory>.Instance.Open();
    }
}
