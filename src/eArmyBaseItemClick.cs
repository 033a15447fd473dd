/*
 * Handles a click on an army market entry. Locked entries are ignored. Otherwise it plays the
 * button sound and, in tutorial mode, passes only the item type the current purchase step expects:
 * 7 for armour, 6 for weapon and 20 for mount. It then starts the purchase with the entry's ID and
 * type.
 */
using UnityEngine;

public class eArmyBaseItemClick : MonoBehaviour
{
	private rBaseMarketItem itemRef;
	
	public void Start()
	{
		// OnClick uses this cached reference, so the object needs an rBaseMarketItem.
		this.itemRef = base.gameObject.GetComponent<rBaseMarketItem>();
	}
	
	public void OnClick()
	{
		if (this.itemRef.isLocked)
		{
			return;
		}
		Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
		// Tutorial steps other than the three purchase steps let any item type through.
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
