using UnityEngine;

/// <summary>
/// Forwards the refill dialog's buttons, slider and auto-drink toggle to cRefillDialogView.
/// </summary>
public class eRefillDialog : MonoBehaviour
{
	public void Drink()
	{
		Singleton<cRefillDialogView>.Instance.Drink();
	}

	public void BuyMore()
	{
		Singleton<cRefillDialogView>.Instance.BuyMore();
	}

	public void Close()
	{
		Singleton<cRefillDialogView>.Instance.Close();
	}

	public void SliderValueUpdate()
	{
		Singleton<cRefillDialogView>.Instance.SliderValueUpdate();
	}

	public void AutoDrinkToggled()
	{
		Singleton<cRefillDialogView>.Instance.AutoDrinkToggled();
	}
}
