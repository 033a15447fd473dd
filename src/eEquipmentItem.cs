/*
 * Click handler for an equipment entry that opens crate info for item type 20 and passes any other
 * type to the armory's SellItem.
 */
using UnityEngine;

public class eEquipmentItem : MonoBehaviour
{
	private mIsoObjectExt item;

	private void GetMISOObjectExt()
	{
		this.item = base.gameObject.GetComponent<rEquipmentItem>().item.ToMisoObjectExt();
	}

	public void OnClick()
	{
		// Converts on the first click only and caches the result, so a later change to
		// rEquipmentItem.item is not seen here.
		if (this.item == null)
		{
			this.GetMISOObjectExt();
		}
		if (this.item.ItemType == 20)
		{
			Singleton<cCrateItemInfo>.Instance.Open(this.item);
		}
		else
		{
			Singleton<cArmory>.Instance.SellItem(this.item);
		}
	}
}
