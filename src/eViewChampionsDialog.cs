/*
 * Passes the champions dialog's close tap to the cViewChampionsDialog singleton.
 */
using UnityEngine;

public class eViewChampionsDialog : MonoBehaviour
{
	public void CloseButtonTapped()
	{
		Singleton<cViewChampionsDialog>.Instance.Close();
	}
}
