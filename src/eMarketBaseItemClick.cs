/*
 * Handles a click on a base market entry in the same way as the army entry handler. Locked entries
 * are skipped, a click sound plays, and in tutorial mode only the type the current purchase step
 * expects (7, 6 or 20) proceeds to BeginPurchase.
 */
using UnityEngine;

public class eMarketBaseItemClick : MonoBehaviour
{
	private rBaseMarketItem itemRef;
	
	public void Start()
	{
		this.itemRef = base.gameObject.GetComponent<rBaseMarketItem>();
	}
	
	public void OnClick()
	{
		if (this.itemRef.isLocked)
		{
			return;
		}
		Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
		// Outside tutorial mode, and during other tutorial steps, every unlocked entry proceeds to
		// purchase.
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			if (Singleton<cTutorialNew>.Instance.tutorialStep == cTutorialNew.TUTORIAL_STEP.PurchaseArmour && this.itemRef.ItemType != 7)
			{
				return;
			}
			if (Singleton<cTutorialNew>.Instance.tutorialStep == cTutorialNew.TUTORIAL_STEP.PurchaseWeapon && this.itemRef.ItemType != 6)
			{
				return;
			}
			if (Singleton<cTutorialNew>.Instance.tutorialStep == cTutorialNew.TUTORIAL_STEP.PurchaseMount && this.itemRef.ItemType != 20)
			{
				return;
			}
		}
		Singleton<cMarketPurchase>.Instance.BeginPurchase(this.itemRef.ItemId, this.itemRef.ItemType);
	}
}
