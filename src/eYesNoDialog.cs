/*
 * Passes the yes and no taps on to the cYesNoDialog singleton.
 */
using UnityEngine;

public class eYesNoDialog : MonoBehaviour
{
	public void YesTapped()
	{
		Singleton<cYesNoDialog>.Instance.YesTapped();
	}

	public void NoTapped()
	{
		Singleton<cYesNoDialog>.Instance.NoTapped();
	}
}
