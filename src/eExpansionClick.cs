/*
 * Forwards the expansion dialog's close and back buttons to cExpansions; close also calls
 * GenericHelper.FreeMemory.
 */
using UnityEngine;

public class eExpansionClick : MonoBehaviour
{
    public void CloseExpansionDlg()
    {
        Singleton<cExpansions>.Instance.CloseExpansionDlg();
        GenericHelper.FreeMemory(0f);
    }

	public void Back()
	{
		Singleton<cExpansions>.Instance.Back();
	}
}
