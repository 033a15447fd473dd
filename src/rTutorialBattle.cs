using UnityEngine;

/// <summary>
/// Tutorial helper popups on the battle prefab.
/// </summary>
public class rTutorialBattle : MonoBehaviour // Class holding all references, NEVER define methods here
{
	public GameObject armyAssistantPopup;
	public UILabel armyAssistantLbl;
	public GameObject heroAssistantPopup;
	public UILabel heroAssistantLbl;
}
