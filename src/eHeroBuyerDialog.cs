/*
 * Close-button handler that closes the shared hero buyer dialog.
 */
using UnityEngine;

public class eHeroBuyerDialog : MonoBehaviour
{

	public void CloseButtonTapped ()
	{
		Singleton<cHeroBuyerDialog>.Instance.Close ();
	}

}
