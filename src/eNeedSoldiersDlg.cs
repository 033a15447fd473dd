using UnityEngine;

/// <summary>
/// Buttons of the need-more-soldiers dialog.
/// </summary>
public class eNeedSoldiersDlg : MonoBehaviour
{
	public void GoToMarket()
	{
		Singleton<cNeedSoldiersDlg>.Instance.GoToMarket();
	}

	public void Close()
	{
		Singleton<cNeedSoldiersDlg>.Instance.Cancel();
	}
}
