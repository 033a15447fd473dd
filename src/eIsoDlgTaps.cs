using UnityEngine;

/// <summary>
/// Button handlers of the two map dialogs: the tapped-object dialog (info, sell, store, plant,
/// rotate, upgrade) for selectedItem, and the buy dialog (rotate, place, cancel) for the purchase
/// being placed.
/// </summary>
public class eIsoDlgTaps : MonoBehaviour
{
	public mIsoObjectExt selectedItem;

	public void InfoTapped ()
	{
		Singleton<cIsoUI>.Instance.InfoTapped ();
	}

	public void SellTapped ()
	{
		Singleton<cIso>.Instance.SellObject (selectedItem);
	}

	public void StoreTapped ()
	{
		Singleton<cIso>.Instance.StoreObject (selectedItem);
	}

	public void PlantTapped ()
	{
		Singleton<cFarming>.Instance.OpenCropDialog (selectedItem);
	}

	public void RotateTapped ()
	{
		Singleton<cIsoUI>.Instance.RotateTapped ();
	}

	public void UpgradeTapped ()
	{
		Singleton<cIsoUI>.Instance.UpgradeTapped ();
	}

	public void PlaceTapped ()
	{
		Singleton<cIso>.Instance.PlacePendingObject ();
	}

	public void CancelTapped ()
	{
		Singleton<cIso>.Instance.CancelPendingObject ();
	}
}
