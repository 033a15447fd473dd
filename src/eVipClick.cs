/*
 * UI event handlers that forward VIP dialog close and tab clicks to cVip; closing also calls
 * GenericHelper.FreeMemory(0).
 */
using UnityEngine;

[AddComponentMenu("Scripts/Events/eVipClick")]
public class eVipClick : MonoBehaviour {

	public void CloseVipDlg()
	{
		Singleton<cVip>.Instance.CloseVipDlg();
		GenericHelper.FreeMemory(0);
	}

	public void VipMainTabClicked()
	{
		Singleton<cVip>.Instance.OpenVipMainView();
	}

	public void VipMarketTabClicked()
	{
		Singleton<cVip>.Instance.OpenVipMarket();
	}

	public void VipRewardTabClicked()
	{
		Singleton<cVip>.Instance.OpenVipDetailView();
	}
}
