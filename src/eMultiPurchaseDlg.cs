/*
 * Passes the multi-purchase dialog's buy, close and slider-change events to cMultiPurchaseDialog.
 */
using UnityEngine;

public class eMultiPurchaseDlg : MonoBehaviour
{
	public void Buy()
	{
		Singleton<cMultiPurchaseDialog>.Instance.BuyItem();
	}
	
	public void Close()
	{
		Singleton<cMultiPurchaseDialog>.Instance.Close();
	}
	
	public void SliderValueUpdate()
	{
		Singleton<cMultiPurchaseDialog>.Instance.SliderValueUpdate();
	}
}
