using UnityEngine;

/// <summary>
/// Forwards the potion purchase dialog's buttons and slider to cBoostPurchaseDialog.
/// </summary>
public class eBoostPurchaseDialog : MonoBehaviour
{
	public void Buy()
	{
		Singleton<cBoostPurchaseDialog>.Instance.PurchaseBoost();
	}

	public void Close()
	{
		Singleton<cBoostPurchaseDialog>.Instance.Close();
	}

	public void SliderValueUpdate()
	{
		Singleton<cBoostPurchaseDialog>.Instance.SliderValueUpdate();
	}
}
