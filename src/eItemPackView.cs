/*
 * Close, buy and hero-info button handlers for the item pack screen, each delegating to the
 * cItemPack singleton.
 */
using UnityEngine;

public class eItemPackView : MonoBehaviour 
{
		
	public void CloseButtonTapped()
	{
		Singleton<cItemPack>.Instance.Close();
	}
	
	public void BuyButtonTapped()
	{
		Singleton<cItemPack>.Instance.BuyItemPack();
	}	
	
	public void HeroTapped()
	{
		Singleton<cItemPack>.Instance.OpenHeroInfo();
	}
} 
