using UnityEngine;

public class eDailyBonus : MonoBehaviour 
{

	/// <summary>
	/// Runs the same Close as the view stack callback, so both exits share one cleanup.
	/// </summary>
	public void close()
	{
		// Callback attached to Dialog gameobject
		Singleton<cDailyBonus>.Instance.Close ();
	}

}
