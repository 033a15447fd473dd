/*
 * Forwards the hero selector screen's close button to cHeroSelectorScreen.
 */
using UnityEngine;

public class eHeroSelectorScreen: MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cHeroSelectorScreen>.Instance.Close();
	}
	
}
