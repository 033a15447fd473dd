/*
 * Shows, fills and hides the army menu that cArmyMarket drives. It reads every widget through
 * cArmyMarket.armyMarketRef, so OpenArmyMarket must have set that first. OpenArmyDlg turns on the
 * menu blocker and menu, localises the tab labels, writes the player's balances and scores, and
 * then asks cArmyMarket to open its openTab. The three closing paths each pop the menu and set
 * currentTab back to None.
 */
using UnityEngine;
using DG.Tweening;

public class cArmyMarketView : Singleton<cArmyMarketView>
{
    public GameObject scroll = null;
	protected cArmyMarketView()
	{
		
	}

    private void Initialize()
    {    
        Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIERS", Singleton<cArmyMarket>.Instance.armyMarketRef.soldiersTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_WEAPONS", Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ARMOURS", Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_VEHICLES", Singleton<cArmyMarket>.Instance.armyMarketRef.vehiclesTabLabel);
    }

    public void OpenArmyDlg()
    {
        NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
        NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.armyMenu, true);
        Initialize();
        RefreshLabels();
        Singleton<cArmyMarket>.Instance.OpenCurrentArmyMarket();
    }

    public void CloseArmyDlg()
    {
        // Only the tab marker is reset on this path. Unlike BackToMain, it does not close the
        // current tab's controller.
        CloseTab();
        scroll = null;
        Singleton<cViewStack>.Instance.PopView(Singleton<cMarket>.Instance.marketRef.armyMenu);
        // The blocker turned on in OpenArmyDlg is turned off here one frame later, through the HUD
        // references.
        Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
        Singleton<cMarket>.Instance.CloseMarketMainDialog();
    }

	public void CloseTab()
    {
        Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.None;
    }

    /// <summary>
    /// Copies raw values into the labels with no formatting.
    /// </summary>
    public void RefreshLabels()
    {
        Singleton<cArmyMarket>.Instance.armyMarketRef.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        Singleton<cArmyMarket>.Instance.armyMarketRef.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
        Singleton<cArmyMarket>.Instance.armyMarketRef.armyLabel.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
        Singleton<cArmyMarket>.Instance.armyMarketRef.attackLabel.text = Singleton<cData>.Instance.PlayerData.AttackScore.ToString();
        Singleton<cArmyMarket>.Instance.armyMarketRef.defenseLabel.text = Singleton<cData>.Instance.PlayerData.DefenseScore.ToString();
    }

    public void DisableArmyMarket()
    {
        CloseTab();
        Singleton<cViewStack>.Instance.PopView(Singleton<cMarket>.Instance.marketRef.armyMenu);
        NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.armyMenu, false);
    }

    public void BackToMain()
    {
        Singleton<cViewStack>.Instance.PopView(Singleton<cMarket>.Instance.marketRef.armyMenu);
        // cArmyMarket.CloseTab runs while currentTab still names the open tab, before the marker
        // is reset to None.
        Singleton<cArmyMarket>.Instance.CloseTab();
        Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.None;
        NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.armyMenu, false);
        Singleton<cMarket>.Instance.EnableMarketMainDialog ();
    }
}
