using UnityEngine;

/// <summary>
/// Close button of the gift shop.
/// </summary>
public class eGifts : MonoBehaviour {
	public void Close() {
		Singleton<cGifts>.Instance.CloseGiftShop();
	}
}
