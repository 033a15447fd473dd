/*
 * Each handler takes no arguments and forwards the debug toggle, the submitted player to attack,
 * or the close to cDevFunctionalityPanel.
 */
using UnityEngine;

/// <summary>
/// Controls of the developer panel.
/// </summary>
public class eDevFunctionalityPanel : MonoBehaviour
{
	public void DebugModeToggled()
	{
		Singleton<cDevFunctionalityPanel>.Instance.DebugModeToggled();
	}

	public void PlayerToAttackSubmitted()
	{
		Singleton<cDevFunctionalityPanel>.Instance.PlayerToAttackSubmitted();
	}

	public void Close()
	{
		Singleton<cDevFunctionalityPanel>.Instance.Close();
	}
}
