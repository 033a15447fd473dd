/*
 * Builds the info dialog of a map object from a prefab under the HUD camera, fills its labels from
 * the item data, and pushes it on the view stack with Close as its close callback. Close undoes
 * this by popping and destroying the dialog, dropping both references, and clearing the UI's
 * last-info-view slot.
 */
using UnityEngine;

/// <summary>
/// The info dialog of a map object: its name, image and figures; the sell price is left out when
/// scouting another player's town. One instance per open dialog (cIsoUI.lastInfoView).
/// </summary>
public class cIsoInfoView
{
	private const string INFO_VIEW = "IsoInfoView";

	private GameObject infoView;
	private rIsoInfoView infoViewRef;

	public void ShowInfoDialog (mIsoUIItemData itemData, bool isScout)
	{
		infoView = Object.Instantiate (Resources.Load (INFO_VIEW)) as GameObject;
		infoView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		infoView.transform.localPosition = Vector3.zero;
		infoView.transform.localScale = Vector3.one;
		infoViewRef = infoView.GetComponent<rIsoInfoView> ();

		// A crop market item shows its crop name in place of the item's own name.
		infoViewRef.nameLabel.text = itemData.cropMarketItem != null ? itemData.cropMarketItem.cropName : itemData.name;
		Singleton<cCatalog>.Instance.GetUIImage (itemData.isoObject, infoViewRef.image);
		infoViewRef.attackLabel.text = itemData.attack.ToString ();
		infoViewRef.defenseLabel.text = itemData.defense.ToString ();
		infoViewRef.incomeLabel.text = itemData.income.ToString ();
		infoViewRef.experienceLabel.text = itemData.experience.ToString ();
		infoViewRef.ownedLabel.text = itemData.count.ToString ();
		infoViewRef.sellLabel.text = itemData.sellValue.ToString ();
		NGUITools.SetActive (infoViewRef.sellContainer, !isScout);

		// Close is handed to the view stack so the stack can close the dialog itself.
		Singleton<cViewStack>.Instance.PushView (infoView, Close, DIALOG_TYPES.ISO_INFO_VIEW);
	}

	public void Close ()
	{
		if (infoView != null) {
			Singleton<cViewStack>.Instance.PopView (infoView);
			Object.Destroy (infoView);
		}
		infoView = null;
		infoViewRef = null;
		// The slot is cleared only while it still points at this instance, so a newer dialog
		// stored there is kept.
		if (Singleton<cIsoUI>.Instance.lastInfoView == this) {
			Singleton<cIsoUI>.Instance.lastInfoView = null;
		}
	}
}
