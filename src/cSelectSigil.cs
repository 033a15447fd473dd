/*
 * Lets the player pick an alliance sigil, using a view and a callback supplied by the tab that
 * opens it. Open gives each sigil its array index as its id and also uses that index to pick its
 * sprite. SelectSigil moves the ring and passes the id to the callback. Close hides the view and
 * drops both the view and the callback.
 */
using UnityEngine;

/// <summary>
/// The sigil picker of the create and manage tabs: the ring marks the chosen sigil, and each
/// choice is handed to the tab that opened the picker.
/// </summary>
public class cSelectSigil : Singleton<cSelectSigil>
{
	private rSelectSigil sigilRef;
	private System.Action<int> onSelected;

	protected cSelectSigil()
	{
	}

	public bool IsOpen
	{
		get { return sigilRef != null; }
	}

	public void Open(rSelectSigil refs, int selectedSigil, System.Action<int> onSelected)
	{
		sigilRef = refs;
		this.onSelected = onSelected;
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_SIGIL", sigilRef.allianceSigilTitle);
		for (int i = 0; i < sigilRef.sigilRefs.Length; i++)
		{
			eSelectSigil sigil = sigilRef.sigilRefs[i].GetComponent<eSelectSigil>();
			if (sigil != null)
			{
				sigil.id = i;
			}
			UISprite sprite = sigilRef.sigilRefs[i].GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(i);
			}
		}
		sigilRef.gameObject.SetActive(true);
		// An out-of-range choice, such as -1, places no ring.
		if (selectedSigil >= 0 && selectedSigil < sigilRef.sigilRefs.Length)
		{
			PlaceRing(sigilRef.sigilRefs[selectedSigil].transform);
		}
	}

	public void SelectSigil(int id, Transform sigilTransform)
	{
		if (sigilRef == null)
		{
			return;
		}
		PlaceRing(sigilTransform);
		if (onSelected != null)
		{
			onSelected(id);
		}
	}

	private void PlaceRing(Transform sigilTransform)
	{
		sigilRef.selectedSigilRing.SetActive(true);
		// The world position is used, so the ring lines up whatever its parent is.
		sigilRef.selectedSigilRing.transform.position = sigilTransform.position;
	}

	public void Close()
	{
		if (sigilRef != null)
		{
			sigilRef.gameObject.SetActive(false);
		}
		sigilRef = null;
		onSelected = null;
	}
}
