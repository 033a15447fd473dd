/*
 * Handlers for the main market buttons. Most log an analytics event and then ask cMarket to open
 * one market type. The altar button instead hides the market blocker and opens the altar panel,
 * and the item pack and close buttons pass straight to cMarket.
 */
using UnityEngine;

public class eMarketClick : MonoBehaviour
{
	public void AltarOfHerosClicked()
	{
		Singleton<cAnalytics>.Instance.LogEvent("hud:marketAltar:tap");
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.blocker, false);
		Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(true, cAltarMainPanel.CurrentTab.None, false, false);
	}
	
	public void ArmyClicked()
	{
		Singleton<cAnalytics>.Instance.LogEvent("hud:marketArmy:tap");
		// The soldiers tab is set before Open, so the army market opens on that tab.
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.soldiers;
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}
	
	public void BaseClicked()
	{
		Singleton<cAnalytics>.Instance.LogEvent("hud:marketBase:tap");
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.baseMarket);
	}
	
	public void DiamondsClicked()
	{
		Singleton<cAnalytics>.Instance.LogEvent("hud:marketGemsAndGold:tap");
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.premiumMarket);
	}
	
	public void BoostsClicked()
	{
		Singleton<cAnalytics>.Instance.LogEvent("hud:marketPotions:tap");
		// The potions button opens the expansion market type.
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.expansionMarket);
	}

	public void VipClicked()
	{
		Singleton<cAnalytics>.Instance.LogEvent("hud:marketVip:tap");
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.vipMarket);
	}

	public void ItemPackTapped()
	{
		Singleton<cMarket>.Instance.ItemPackTapped();
	}
	
	public void Close()
	{
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
	}
}
