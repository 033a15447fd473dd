using UnityEngine;

/// <summary>
/// Inspector references for the developer panel.
/// </summary>
public class rDevFunctionalityPanel : MonoBehaviour
{
	public UIToggle debugModeToggle;

	public UILabel playerToAttackInputField;
}
