using UnityEngine;

/// <summary>
/// Tab and close buttons of the premium market.
/// </summary>
public class ePremiumMarket : MonoBehaviour
{
	public void GemsTabClicked()
	{
		Singleton<cPremiumMarketView>.Instance.OpenTab(cPremiumMarketView.Tab.Gems);
	}

	public void GoldTabClicked()
	{
		Singleton<cPremiumMarketView>.Instance.OpenTab(cPremiumMarketView.Tab.Gold);
	}

	public void Close()
	{
		Singleton<cPremiumMarketView>.Instance.Close();
	}
}
