/*
 * Passes the sell dialog's sell, close and slider-change events to cMultiSellDlg, which must have
 * been opened through ShowInventorySellDialog.
 */
using UnityEngine;

public class eMultiSellDlg : MonoBehaviour
{
	public void Sell()
	{
		Singleton<cMultiSellDlg>.Instance.SellItem();
	}
	
	public void Close()
	{
		Singleton<cMultiSellDlg>.Instance.Close();
	}
	
	public void SliderValueUpdate()
	{
		Singleton<cMultiSellDlg>.Instance.SliderValueUpdate();
	}
}
