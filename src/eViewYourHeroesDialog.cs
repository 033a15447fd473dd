/*
 * Forwards the heroes dialog's close button to cViewYourHeroesDialog.
 */
using UnityEngine;

public class eViewYourHeroesDialog: MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cViewYourHeroesDialog>.Instance.Close();
	}
	
}
