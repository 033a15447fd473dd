using UnityEngine;

/// <summary>
/// The dominion dialog: an overview of the player's town (how many buildings, defences, decor,
/// floors and farm plots stand on it, how many crops grow or are ready, what is in storage, and the
/// attack, defence and income they give), with a harvest of every grown plot.
/// </summary>
public class cDominion : Singleton<cDominion>
{
	private const string DOMINION_DIALOG = "DominionDialog";

	public bool isOpen = false;

	private GameObject dominionDialog;
	private rDominion dominionRef;

	protected cDominion ()
	{
	}

	public void Open ()
	{
		if (isOpen) {
			return;
		}
		Singleton<cAnalytics>.Instance.LogEvent (kAnalytics.DOMINION_LOAD);
		dominionDialog = Object.Instantiate (Resources.Load (DOMINION_DIALOG)) as GameObject;
		dominionDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dominionDialog.transform.localPosition = Vector3.zero;
		dominionDialog.transform.localScale = Vector3.one;
		dominionRef = dominionDialog.GetComponent<rDominion> ();
		Singleton<cViewStack>.Instance.PushView (dominionDialog, CancelDialogClicked, ViewScreen.Dialog);
		Singleton<cIso>.Instance.isUIOpen = true;
		isOpen = true;
		Refresh ();
	}

	/// <summary>
	/// Counts what stands on the map now.
	/// </summary>
	public void Refresh ()
	{
		if (!isOpen) {
			return;
		}
		int buildings = 0, defence = 0, decor = 0, floors = 0, plots = 0, growing = 0, grown = 0;
		int attack = 0, defense = 0, income = 0;
		foreach (mIsoObjectExt item in Singleton<cIso>.Instance.objectsArray) {
			attack += item.Attack;
			defense += item.Defense * Mathf.Max (1, item.CurrentUpgradeLevel);
			switch (item.ItemType) {
			case (int)cIso.ItemType.BASE_BUILDINGS:
				buildings++;
				income += item.Income;
				break;
			case (int)cIso.ItemType.DEFENSE_BUILDINGS:
				defence++;
				break;
			case (int)cIso.ItemType.DECORS:
				decor++;
				break;
			case (int)cIso.ItemType.GROUNDS:
				floors++;
				break;
			case (int)cIso.ItemType.FARM_PLOT:
				plots++;
				if (Singleton<cFarming>.Instance.IsFarmPlotGrown (item)) {
					grown++;
				} else if (!Singleton<cFarming>.Instance.IsFarmPlotEmpty (item) && !Singleton<cFarming>.Instance.IsFarmPlotWilted (item)) {
					growing++;
				}
				break;
			}
		}
		Singleton<cLocale>.Instance.SetLabelString ("KEY_DOMINION", dominionRef.titleLabel);
		dominionRef.buildingsCount.text = buildings.ToString ();
		dominionRef.defenceCount.text = defence.ToString ();
		dominionRef.decorCount.text = decor.ToString ();
		dominionRef.floorsCount.text = floors.ToString ();
		dominionRef.farmPlotsCount.text = plots.ToString ();
		dominionRef.growingCount.text = growing.ToString ();
		dominionRef.grownCount.text = grown.ToString ();
		dominionRef.storedCount.text = Singleton<cIso>.Instance.GetStoredObjects ().Count.ToString ();
		dominionRef.attackValue.text = attack.ToString ();
		dominionRef.defenseValue.text = defense.ToString ();
		dominionRef.incomeValue.text = income.ToString ();
	}

	/// <summary>
	/// Harvests every grown plot of the town.
	/// </summary>
	public void HarvestAllClicked ()
	{
		foreach (mIsoObjectExt item in Singleton<cIso>.Instance.objectsArray.ToArray ()) {
			if (item.ItemType == (int)cIso.ItemType.FARM_PLOT && Singleton<cFarming>.Instance.IsFarmPlotGrown (item)) {
				Singleton<cFarming>.Instance.Harvest (item);
			}
		}
		Refresh ();
	}

	public void CancelDialogClicked ()
	{
		if (!isOpen) {
			return;
		}
		Singleton<cViewStack>.Instance.PopView (dominionDialog);
		Object.Destroy (dominionDialog);
		dominionDialog = null;
		dominionRef = null;
		isOpen = false;
		Singleton<cIso>.Instance.isUIOpen = false;
	}
}
