/*
 * The welcome dialog's OK button closes it through cWelcomeToAlliance.
 */
using UnityEngine;

public class eWelcomeToAlliance : MonoBehaviour {

	#region EventHandlerMethods
	public void Ok()
	{
		Singleton<cWelcomeToAlliance>.Instance.Close() ;
	}
	#endregion
}
