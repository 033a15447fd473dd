using UnityEngine;

/// <summary>
/// Buttons of the opened-package dialog.
/// </summary>
public class eGiftOpened : MonoBehaviour {
	public void ThankYou() {
		Singleton<cGifts>.Instance.SendBackGift(Singleton<cGiftsView>.Instance.OpenedGift);
	}

	public void Close() {
		Singleton<cGifts>.Instance.CloseGiftOpened();
	}
}
