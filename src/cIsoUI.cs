/*
 * Coordinates the on-grid UI for isometric objects: it turns taps into dialogs, info views and
 * income timers, and drives a progress bar for each timed action such as purchase, sell, upgrade,
 * store, farming and income collection. Each action has a Start method and a matching Complete,
 * Cancel or Destroy method. Start checks and sets a per-instance busy mark, then asks cIsoUIView
 * to run a bar. The finishing method clears the mark and stops the bar. Purchasing,
 * pre-purchasing, editing and dragging flags are shared state that tell the notification-icon
 * logic when to hide icons and when to recreate the income timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class cIsoUI : Singleton<cIsoUI> {
	// Private member variables.
	private mIsoUIItemData tappedItemData;
	private bool isPurchasing = false;
	private bool _isPrePurchasing = false;
	
	// We override the "NotificationIconManager" .isDragging in this script. Otherwise not enough notification icons are recreated
	// when dragging objects from carousel to iso grid.
	private bool isDragging = false;
	
	// We override the "NotificationIconManager" .isEditing in this script. Otherwise not enough notification icons are recreated
	// when moving objects on the iso grid.
	private bool isEditing = false;
	
	// Public member variables.
	public cIsoInfoView lastInfoView = null;
	
	// Properties.
	public bool isPrePurchasing { get { return _isPrePurchasing; } }
	
	// Event handlers.
	public void ObjectTapped (mIsoObjectExt isoObject) {
		// A busy object ignores taps, so no dialog opens over its running progress bar. An empty
		// or null id is never busy, so such objects always pass this check.
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}

		// Forgets any timer remembered from an earlier selection, so RecreateIncomeTimer cannot
		// bring back the previous object's timer after this tap.
		lastIncomeTimerObject = null;
		incomeTimerVisible = false;
		tappedItemData = new mIsoUIItemData(isoObject);
		CloseInfoView();
		string objectName = string.Empty;
		// A crop-market entry supplies the display name directly; otherwise the name is localized,
		// with tappedItemData.name passed as the fallback.
		if (tappedItemData.cropMarketItem != null) {
			objectName = tappedItemData.cropMarketItem.cropName;
		} else {
			objectName = Singleton<cLocale>.Instance.GetLocalizedDynamicString(isoObject.MultiLingualItemName, tappedItemData.name);
		}
		
		// For a plot, a grown or wilted state acts at once and returns without the tapped dialog.
		// A growing plot shows its timer and then the dialog, and an empty plot shows only the
		// dialog.
		if (tappedItemData.itemType == (int)mIsoObjectExt.ItemTypes.Plot) {
			if (Singleton<cFarming>.Instance.IsFarmPlotGrown(isoObject)) {
				Singleton<cFarming>.Instance.Harvest(isoObject);
				return;
			} else if (Singleton<cFarming>.Instance.IsFarmPlotWilted(isoObject)) {
				Singleton<cFarming>.Instance.ShowReviveDialog(isoObject);
				return;
			} else if (!Singleton<cFarming>.Instance.IsFarmPlotEmpty(isoObject)) {
				ShowIncomeTimer(tappedItemData);
			}
		} else if (tappedItemData.itemType == (int)mIsoObjectExt.ItemTypes.Trap && tappedItemData.income > 0) {
			ShowIncomeTimer(tappedItemData);
		}
		
		Singleton<cIsoUIView>.Instance.ShowObjTappedDlg(objectName, isoObject);
	}
	
	public void ObjectUnselected () {
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		CloseInfoView();
		HideIncomeTimer();
		HideDefenceUpgradeLevel();
		Singleton<cReviveView>.Instance.Close();
	}
	
	public void InfoTapped () {
		// Opens a dialog only while no info view is held, so repeated taps do not stack dialogs.
		if (lastInfoView == null) {
			lastInfoView = new cIsoInfoView();
			lastInfoView.ShowInfoDialog(tappedItemData, false);
		}
	}
	
	/// <summary>
	/// Unlike InfoTapped, this always closes any held view and opens a new one, with the second
	/// argument true.
	/// </summary>
	public void ScoutInfoTapped (mIsoObjectExt isoObject) {
		tappedItemData = new mIsoUIItemData(isoObject);
		CloseInfoView();
		
		lastInfoView = new cIsoInfoView();
		lastInfoView.ShowInfoDialog(tappedItemData, true);
	}
	
	public void PrePurchase (mIsoObjectExt isoObject) {
		// Hide the HUD during purchase to prevent user from accessing other features.
		Singleton<cHUD>.Instance.DisableHud();

		Singleton<cChat>.Instance.HideChatPanel();
		
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		// Entering pre-purchase blocks icon display and makes Dragging and Editing ignore input
		// until PurchaseStart or PurchaseCancel clears it.
		SetIsPrePurchasing(true);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.ShowPrepurchaseDialog(itemData.name);
	}
	
	public void PurchaseStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		// The busy mark stays until PurchaseComplete or DestroyPurchaseProgressBar removes it.
		SetBusy(isoObject.InstanceId);
		SetIsPrePurchasing(false);
		SetIsPurchasing(true);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		// Income-earning items pass false,true for the last two StartProgressBar flags, and other
		// items pass true,false. StoreStart and UnstoreStart use the same pairing.
		if (itemData.income > 0) {
			Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_PURCHASING_BAR"), string.Empty, string.Empty, false, true);
		} else {
			Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_PURCHASING_BAR"), string.Empty, string.Empty, true, false);
		}
		
		Singleton<cIsoUIView>.Instance.HidePrepurchaseDlg();
	}
	
	public void PurchaseComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		SetIsPurchasing(false);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}
	
	public void PurchaseCancel () {
		// Does nothing unless a purchase is pending. It clears only the pre-purchase flag and
		// leaves isPurchasing and the busy mark to the purchase-ending methods.
		if (_isPrePurchasing || this.IsPurchasing()) {
			SetIsPrePurchasing(false);
			Singleton<cHUD>.Instance.EnableHud();
			// The chat panel is left as it is during the tutorial.
			if (Singleton<cTutorialNew>.Instance.IsTutorialMode() == false) {
				Singleton<cChat>.Instance.CloseChatPanel();
			}
			Singleton<cIsoUIView>.Instance.HidePrepurchaseDlg();
		}
	}

	public void DestroyPurchaseProgressBar(mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		SetIsPurchasing(false);
		// Passing true to StopProgressBar is the form shared by the cancel and destroy paths
		// (DestroyPurchaseProgressBar, CancelHarvestBar, DestroyPlantProgressBar). Normal
		// completions pass false.
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, true);
	}

	public void SellStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		HideIncomeTimer();
		HideDefenceUpgradeLevel();
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		// Clamps the shown amount so it is never below zero; for example, a sellValue of -5
		// becomes 0 and the bar shows "0".
		itemData.sellValue = Mathf.Max(itemData.sellValue, 0);
		// The bar is started before the tapped dialog and info view close, so selling replaces the
		// selection UI with the bar.
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_SELLING_BAR"), "jump_coins", itemData.sellValue.ToString(), false, false);
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		CloseInfoView();
	}

	public void SellComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}

	public void UpgradeStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}

		SetBusy(isoObject.InstanceId);
		HideIncomeTimer();
		HideDefenceUpgradeLevel();
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_UPGRADING_BAR"), string.Empty, string.Empty, true, false);
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		CloseInfoView();
	}

	public void UpgradeComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}

	public void StoreStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}

		SetBusy(isoObject.InstanceId);
		HideIncomeTimer();
		HideDefenceUpgradeLevel();
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_STORING_BAR"), string.Empty, string.Empty, false, true);
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		CloseInfoView();
	}
	
	public void StoreComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}

	public void UnstoreStart (mIsoObjectExt isoObject) {
		// Hide the HUD during purchase to prevent user from accessing other features.
		Singleton<cHUD>.Instance.DisableHud();

		if (IsBusy(isoObject.InstanceId)) {
			return;
		}

		SetBusy(isoObject.InstanceId);
		SetIsPrePurchasing(false);
		SetIsPurchasing(true);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		int defencePower = 0;
		// Defence items show the power they restore, computed as Defense times
		// CurrentUpgradeLevel. For example, Defense 20 at level 3 shows "60" with the base-defense
		// jump.
		if (isoObject.ItemType == (int)mIsoObjectExt.ItemTypes.Def) {
			defencePower = (isoObject.Defense * isoObject.CurrentUpgradeLevel);
			Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_RESTORING_BAR"), "jump_base_defense", defencePower.ToString(), false, false);
		} else if (itemData.income > 0) {
			Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_RESTORING_BAR"), string.Empty, string.Empty, false, true);
		} else {
			Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_RESTORING_BAR"), string.Empty, string.Empty, true, false);
		}
		
		Singleton<cIsoUIView>.Instance.HidePrepurchaseDlg();
	}

	public void UnstoreComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		SetIsPurchasing(false);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}
	
	public void IncomeCollectStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		// The caption slot is empty here because the earned amount is only known at completion,
		// when IncomeCollectComplete passes coinsEarned to StopProgressBar.
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_COLLECTING_BAR"), "jump_coins", string.Empty, false, false);
	}
	
	public void IncomeCollectComplete (mIsoObjectExt isoObject, int coinsEarned) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(coinsEarned, false);
	}
	
	public void HarvestStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}

		SetBusy(isoObject.InstanceId);
		// The plot is prepared before itemData is built, so the bar describes the plot as it
		// stands after preparation. Clean, revive and plant follow the same order.
		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_HARVESTING_BAR"), string.Empty, string.Empty, true, false);
	}

	public void HarvestComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}
	
	/// <summary>
	/// Ends a harvest bar early through the same true path as the other cancel methods and clears
	/// the plot's busy mark.
	/// </summary>
	public void CancelHarvestBar (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, true);
	}

	public void CleanStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}

		SetBusy(isoObject.InstanceId);
		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_CLEANING_BAR"), string.Empty, string.Empty, true, false);
	}
	
	public void CleanComplete(mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}

	public void ReviveStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_REVIVING_BAR"), string.Empty, string.Empty, true, false);
	}
	
	public void ReviveComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}

	public void PlantStart (mIsoObjectExt isoObject) {
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_PLANTING_BAR"), string.Empty, string.Empty, true, false);
	}
	
	public void PlantComplete (mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}
	
	public void DestroyPlantProgressBar(List<mIsoObjectExt> farmPlots) {
		// Every plot in the list loses its busy mark, but one StopProgressBar call ends the bar.
		// An empty list still stops it.
		foreach (mIsoObjectExt farmPlot in farmPlots) {
			UnsetBusy(farmPlot.InstanceId);
		}
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, true);
	}

	// Private IncomeTimer methods.
	private bool incomeTimerVisible = false;
	private void ShowIncomeTimer (mIsoUIItemData itemData) {
		incomeTimerVisible = true;
		Singleton<cIsoUIView>.Instance.ShowIncomeTimer(itemData);
	}
	
	public void HideIncomeTimer () {
		// A visible timer is remembered before hiding so that RecreateIncomeTimer, called from
		// DraggingEnd, can show it again.
		if (incomeTimerVisible) {
			lastIncomeTimerObject = tappedItemData.isoObject;
		}
		Singleton<cIsoUIView>.Instance.HideIncomeTimer();
		incomeTimerVisible = false;
	}
	
	public void HideDefenceUpgradeLevel () {
		Singleton<cIsoUIView>.Instance.HideDefenceUpgradeLevel();
	}

	/// <summary>
	/// Holds the object whose timer was hidden. ObjectTapped clears it, and a successful
	/// RecreateIncomeTimer clears it after use.
	/// </summary>
	private mIsoObjectExt lastIncomeTimerObject = null;
	public void RecreateIncomeTimer () {
		if (lastIncomeTimerObject != null) {
			// In spy mode nothing is shown, and the object stays remembered so a later call can
			// still restore its timer.
			if (Singleton<cData>.Instance.GameData.IsSpyMode == false) {
				incomeTimerVisible = true;
				Singleton<cIsoUIView>.Instance.ShowIncomeTimer(new mIsoUIItemData(lastIncomeTimerObject));
				lastIncomeTimerObject = null;
			}
		}
	}

	public void RotateTapped () {
		Singleton<cIso>.Instance.RotateObject();
		CloseInfoView();
	}
	
	public void UpgradeTapped () {
		Singleton<cIso>.Instance.UpgradeObject();
		CloseInfoView();
	}

	// Private methods.
	private List<string> busyInstanceIds = new List<string>();
	private void SetBusy (string instanceId) {
		// Empty or null ids are never recorded, which matches IsBusy always returning false for
		// them.
		if (instanceId == null || instanceId.Length == 0) {
			return;
		}
		busyInstanceIds.Add(instanceId);
	}
	
	private void UnsetBusy (string instanceId) {
		if (instanceId == null || instanceId.Length == 0) {
			return;
		}
		// Removing an id that is not present leaves the list unchanged, so calling a Complete
		// method twice is harmless to this list.
		busyInstanceIds.Remove(instanceId);
	}
	
	// Public methods.
	public bool IsBusy (string instanceId) {
		if (instanceId == null || instanceId.Length == 0) {
			return false;
		}
		return busyInstanceIds.Contains(instanceId);
	}
	
	// We override "NotificationIconManager" .isPurchasing in this script. Otherwise notification icons will flicker during income gain jump custom button animation.
	public bool IsPurchasing()
	{
		return this.isPurchasing;
	}

	// "NotificationIconManager" may call this method regularly to determine whether to hide the notification icons.
	public bool DisableNotificationIcons() {
        // Dragging is not part of this test, so icons are hidden only while purchasing,
        // pre-purchasing or editing.
        if (isPurchasing || _isPrePurchasing || isEditing)
            return true;
        return false;
	}
	
	// "cIso" TouchCarousel.cs calls this method to hide the notification icons during dragging.
	public void Dragging() {
		// Ignored while pre-purchasing. The isDragging guard makes the timer hide only on the
		// first call of a drag, not on every frame it is called.
		if (_isPrePurchasing == false) {
			if (this.isDragging == false) {
                this.HideIncomeTimer();
                HideDefenceUpgradeLevel();
                this.isDragging = true;
			}
		}
	}
	
	// "cIso" TouchCarousel.cs calls this method to show the notification icons again.
	public void DraggingEnd() {
		// Only a drag that Dragging actually began triggers recreation, so a DraggingEnd without a
		// matching Dragging does nothing.
		if (isDragging == true) {
			Singleton<cIsoUI>.Instance.RecreateIncomeTimer();
			isDragging = false;
		}
	}
	
	private void SetIsPurchasing (bool isPurchasing) {
		// The flag is stored before cIso is notified, so the notification runs with the new state.
		this.isPurchasing = isPurchasing;
		Singleton<cIso>.Instance.DisableNotificationIcons();
	}

	// "cIso" TouchGrid.cs calls this method to hide the notification icons during editing.
	public void Editing() {
		if (_isPrePurchasing == false) {
			// Notifies cIso only on the change from not editing to editing, not on every call.
			if (this.isEditing == false) {
				this.isEditing = true;
				Singleton<cIso>.Instance.DisableNotificationIcons();
			}
		}
	}

	// "cIso" TouchGrid.cs calls this method to show the notification icons again.
	public void EditingEnd() {
		// Clears the flag without notifying cIso, unlike Editing and the purchase setters.
		this.isEditing = false;
	}

	private void SetIsPrePurchasing (bool isPrePurchasing) {
		this._isPrePurchasing = isPrePurchasing;
		Singleton<cIso>.Instance.DisableNotificationIcons();
	}

	// General methods.
	public void StartGeneralProgressBar(mIsoObjectExt isoObject, float time, string caption) {
		// Unlike the named actions, the caller supplies the duration and caption. The busy mark
		// lasts until GeneralProgressBarComplete.
		if (IsBusy(isoObject.InstanceId)) {
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		Singleton<cIsoUIView>.Instance.ShowGeneralProgressBar(itemData, time, caption);
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		CloseInfoView();
	}

	public void GeneralProgressBarComplete(mIsoObjectExt isoObject) {
		UnsetBusy(isoObject.InstanceId);
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, false);
	}

	// Tutorial methods.
	public GameObject AddPrefabToIsoUI(string prefabName, Vector3 position) {
		return Singleton<cIsoUIView>.Instance.AddPrefabToIsoUI(prefabName, position);
	}
	
	public void CloseInfoView() {
		// Closes the dialog but keeps the reference in lastInfoView. It then shows the defence
		// level of the selected grid object, which the Start methods had hidden.
		if (lastInfoView != null) {
			lastInfoView.Close();
			Singleton<cIsoUIView>.Instance.ShowDefenceUpgradeLevel(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.userData as mIsoObjectExt);
		}
	}
	
	public void DestroyAllProgressBars() {
		// Delegates entirely to the view. Busy marks and purchase flags are left unchanged, so a
		// bar removed this way still leaves its object busy until its Complete method runs.
		Singleton<cIsoUIView>.Instance.DestroyAllProgressBars();
	}
}
