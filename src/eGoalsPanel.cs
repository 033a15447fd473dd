using UnityEngine;

/// <summary>
/// Button handlers of the goals panel.
/// </summary>
public class eGoalsPanel : MonoBehaviour
{
	public void CloseButtonTapped()
	{
		Singleton<cGoals>.Instance.Close();
	}
}
