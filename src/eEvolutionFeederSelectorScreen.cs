/*
 * Forwards the evolution feeder screen's close button to cEvolutionFeederSelectorScreen.
 */
using UnityEngine;

public class eEvolutionFeederSelectorScreen: MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cEvolutionFeederSelectorScreen>.Instance.Close();
	}	
}
