using UnityEngine;

/// <summary>
/// Button handlers of the spy HUD.
/// </summary>
public class eSpyHUD : MonoBehaviour
{
	public void BackTapped ()
	{
		Singleton<cSpyHUD>.Instance.BackClicked ();
	}

	public void AttackTapped ()
	{
		Singleton<cSpyHUD>.Instance.AttackClicked ();
	}
}
