/*
 * Starts a purchase of an rMarketItem entry's ID and type unless the entry is locked; it plays no
 * sound and applies no tutorial filter.
 */
using UnityEngine;

public class eMarketBoostExpandItemClick : MonoBehaviour
{
	private rMarketItem itemRef;
	
	public void Start()
	{
		this.itemRef = base.gameObject.GetComponent<rMarketItem>();
	}
	
	public void OnClick()
	{
		if (this.itemRef.isLocked)
		{
			return;
		}
		Singleton<cMarketPurchase>.Instance.BeginPurchase(this.itemRef.ItemId, this.itemRef.ItemType);
	}
}
