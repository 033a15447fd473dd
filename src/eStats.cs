/*
 * Button hooks for the stats window's tab, close and champions buttons, each forwarding one call
 * to a singleton.
 */
using UnityEngine;

public class eStats : MonoBehaviour
{
	public void OpenSkillsTab()
	{
		Singleton<cStats>.Instance.LoadSkillsTab();
	}

	public void OpenArmoryTab()
	{
		Singleton<cStats>.Instance.LoadArmoryTab();
	}

	public void Close()
	{
		Singleton<cStats>.Instance.CheckToClose();
	}

	public void ViewChampions()
	{
		Singleton<cViewChampionsDialog>.Instance.OpenMyChampionsDialog();
	}
}
