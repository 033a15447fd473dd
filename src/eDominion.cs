using UnityEngine;

/// <summary>
/// Button handlers of the dominion dialog.
/// </summary>
public class eDominion : MonoBehaviour
{
	public void CancelTapped ()
	{
		Singleton<cDominion>.Instance.CancelDialogClicked ();
	}

	public void HarvestAllTapped ()
	{
		Singleton<cDominion>.Instance.HarvestAllClicked ();
	}
}
