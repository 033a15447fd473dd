using UnityEngine;
using System.Collections;

/// <summary>
/// Entry point for the mounts tab; the list is the shared equipment view with the Mounts tab.
/// Mounts are placed on the map, so buying one leaves the army market first.
/// </summary>
public class cVehicles : Singleton<cVehicles>
{
    protected cVehicles()
    {

    }

    public void Open()
    {
        StartCoroutine(OpenCoroutine());
    }

    IEnumerator OpenCoroutine()
    {
        yield return null;
        Singleton<cArmyEquipmentView>.Instance.Open(cArmyEquipmentView.armyTabs.Mounts);
        Singleton<SNSLoader>.Instance.Hide();
    }

    public void Close()
    {
        Singleton<cArmyEquipmentView>.Instance.Close();
    }

    /// <summary>
    /// Clears the mount list and takes the army market off the view stack; the caller then closes
    /// the market itself.
    /// </summary>
    public void PopAndClose()
    {
        if (Singleton<cArmyMarket>.Instance.currentTab == cArmyMarket.CurrentTab.vehicles)
        {
            Close();
        }
        if (Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.armyMarket)
        {
            Singleton<cArmyMarket>.Instance.DisableArmyMarket();
        }
    }
}
