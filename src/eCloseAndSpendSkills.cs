/*
 * Spend button: closes the level-up dialog without delay, closes the hub HUD and raids, then opens
 * the skills view.
 */
using UnityEngine;

public class eCloseAndSpendSkills : MonoBehaviour {
	
	public void SpendTapped()
	{
		Singleton<cLevelUp>.Instance.CloseLevelUpDialog();
		Singleton<cHubHUD>.Instance.Close();
        Singleton<cRaids>.Instance.Close(false, false);
        Singleton<cStats>.Instance.Open(cStats.CurrentView.skills, false);
	}
}
