/*
 * Routes the feeder selector screen's close, reset and done buttons to the matching methods on
 * cFeederSelectorScreen.
 */
using UnityEngine;

public class eFeederSelectorScreen: MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cFeederSelectorScreen>.Instance.Close();
	}
	
	public void ResetButtonTapped()
	{
		Singleton<cFeederSelectorScreen>.Instance.ResetFeederSelection();
	}
	
	public void DoneButtonTapped()
	{
		Singleton<cFeederSelectorScreen>.Instance.FeederSelectionDone();
	}
}
