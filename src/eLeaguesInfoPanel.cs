/*
 * Close button that closes the leagues info panel.
 */
using UnityEngine;

public class eLeaguesInfoPanel : MonoBehaviour {
	
	public void CloseButtonTapped()
	{
		Singleton<cLeaguesInfoPanel>.Instance.Close();	
	}
}
