using UnityEngine;

/// <summary>
/// A tap on a package card opens the package.
/// </summary>
public class eGiftCard : MonoBehaviour {
	public void OnClick() {
		Singleton<cGifts>.Instance.OpenGift(GetComponent<rGiftCard>().info);
	}
}
