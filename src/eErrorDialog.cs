/*
 * Passes the tap on the error dialog's action button to cErrorDialog.
 */
using UnityEngine;

public class eErrorDialog : MonoBehaviour
{
	public void ActionTapped()
	{
		Singleton<cErrorDialog>.Instance.ActionTapped();
	}
}
