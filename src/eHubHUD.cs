/*
 * Each tap handler forwards to one cHubHUD method without arguments: back, close, quest, energy,
 * and the auto-drink bottle, which goes to ShowAutoDrinkOffConfirmation.
 */
using UnityEngine;

/// <summary>
/// Button handlers of the hub HUD.
/// </summary>
public class eHubHUD : MonoBehaviour
{
	public void BackTapped ()
	{
		Singleton<cHubHUD>.Instance.Back ();
	}

	public void CloseTapped ()
	{
		Singleton<cHubHUD>.Instance.Close ();
	}

	public void DoQuestTapped ()
	{
		Singleton<cHubHUD>.Instance.DoQuest ();
	}

	public void EnergyTapped ()
	{
		Singleton<cHubHUD>.Instance.EnergyClicked ();
	}

	public void AutoDrinkBottleTapped ()
	{
		Singleton<cHubHUD>.Instance.ShowAutoDrinkOffConfirmation ();
	}
}
