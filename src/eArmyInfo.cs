/*
 * Button handlers for the army info dialog, each forwarding straight to the matching
 * cArmyInfoDialog call that closes it or shows or hides its help.
 */
using UnityEngine;

/// <summary>
/// Controller for Battle
/// </summary>
public class eArmyInfo : MonoBehaviour {
	public void closeBtnClick()
	{
		Singleton<cArmyInfoDialog>.Instance.Close();
	}

	public void CloseArmyInfoHelp()
	{
		Singleton<cArmyInfoDialog>.Instance.CloseArmyInfoHelp();
	}

	public void OpenArmyInfoHelp()
	{
		Singleton<cArmyInfoDialog>.Instance.OpenArmyInfoHelp();
	}
}
