/*
 * Hooks for the armory screen's buttons, each forwarding to shared singletons. The three sort
 * methods only pass a cArmory.SortType to ChangeView. The four market methods first hide the stats
 * view, then set cArmyMarket and cMarket fields, and call cMarket.Open last, after those fields
 * are set.
 */
using UnityEngine;

public class eArmory : MonoBehaviour
{
	public void SortByAttack()
	{
		Singleton<cArmory>.Instance.ChangeView(cArmory.SortType.attack);
	}

	public void SortByDefence()
	{
		Singleton<cArmory>.Instance.ChangeView(cArmory.SortType.defence);
	}

	public void SortBySpare()
	{
		Singleton<cArmory>.Instance.ChangeView(cArmory.SortType.spare);
	}

	/// <summary>
	/// Unlike the three methods below, this one sets only openTab, to soldiers, and leaves
	/// isOpeningFromOutside and currentTab untouched.
	/// </summary>
	public void OpenMarkret()
	{
		Singleton<cStats>.Instance.HideStatsView();
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.soldiers;
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}

	public void OpenWeaponsMarket()
	{
		Singleton<cStats>.Instance.HideStatsView();
		// The weapons, armours and mounts variants all set currentTab to soldiers and choose the
		// target tab through openTab.
		Singleton<cMarket>.Instance.isOpeningFromOutside = true;
		Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.soldiers;
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.weapons;
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}

	public void OpenArmorsMarket()
	{
		Singleton<cStats>.Instance.HideStatsView();
		Singleton<cMarket>.Instance.isOpeningFromOutside = true;
		Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.soldiers;
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.armours;
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}

	public void OpenMountsMarket()
	{
		Singleton<cStats>.Instance.HideStatsView();
		Singleton<cMarket>.Instance.isOpeningFromOutside = true;
		Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.soldiers;
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.vehicles;
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}
}
