using UnityEngine;

/// <summary>
/// Forwards the recruit dialog's buttons and slider to cBuySoldiersDlg.
/// </summary>
public class eBuySoldiersDlg : MonoBehaviour
{
	public void Buy()
	{
		Singleton<cBuySoldiersDlg>.Instance.BuySoldiers();
	}

	public void Close()
	{
		Singleton<cBuySoldiersDlg>.Instance.Close();
	}

	public void SliderValueUpdate()
	{
		Singleton<cBuySoldiersDlg>.Instance.SliderValueUpdate();
	}
}
