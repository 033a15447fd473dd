using UnityEngine;

/// <summary>
/// Buys the tapped pack of the premium market.
/// </summary>
public class ePremiumMarketItem : MonoBehaviour
{
	public void OnClick()
	{
		Singleton<cPremiumMarketView>.Instance.ItemTapped(gameObject.GetComponent<rPremiumMarketItem>());
	}
}
