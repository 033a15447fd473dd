/*
 * On Start, initializes the iso controller and then the HUD.
 */
using UnityEngine;

public class eLoadingIso : MonoBehaviour 
{
	void Start ()
	{
		Singleton <cIso>.Instance.Initialize ();
		Singleton <cHUD>.Instance.Initialize ();
	}
}
