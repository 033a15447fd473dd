using UnityEngine;

/// <summary>
/// Button handlers for the army market: the four tabs, back, close and the inventory shortcut.
/// </summary>
public class eArmyMarketClick : MonoBehaviour
{
	public void SoldiersTabClicked()
	{
		Singleton<cArmyMarket>.Instance.OpenSoldiersMarket();
	}

	public void WeaponsTabClicked()
	{
		Singleton<cArmyMarket>.Instance.OpenWeaponsMarket();
	}

	public void ArmoursTabClicked()
	{
		Singleton<cArmyMarket>.Instance.OpenArmoursMarket();
	}

	public void VehiclesTabClicked()
	{
		Singleton<cArmyMarket>.Instance.OpenVehiclesMarket();
	}

	public void Back()
	{
		Singleton<cArmyMarket>.Instance.BackToMain();
	}

	public void CloseArmyDlg()
	{
		Singleton<cArmyMarket>.Instance.CloseArmyDlg();
	}

	public void InventoryClicked()
	{
		Singleton<cArmyMarket>.Instance.RedirectToInventory();
	}
}
