using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Farm plots: whether a plot is empty, growing, grown or wilted, and the plot actions: choosing
/// and planting a crop (crop dialog, plant confirmation, cCropServer), harvesting, reviving and
/// cleaning.
/// </summary>
public class cFarming : Singleton<cFarming>
{
	private const string HARVEST_URL_STRING = "dh/f/";
	private const string CROP_PLANT_VIEW = "CropPlant";

	private mIsoObjectExt cropDialogPlot;
	private mIsoObjectExt selectedCrop;
	private List<mIsoObjectExt> plantingPlots = new List<mIsoObjectExt> ();
	private List<mIsoObjectExt> harvestingPlots = new List<mIsoObjectExt> ();

	protected cFarming ()
	{
	}

	#region STATE

	public bool IsFarmPlotEmpty (mIsoObjectExt farmPlot)
	{
		return farmPlot.CropItemID == kIso.NO_CROP_ITEM_ID;
	}

	/// <summary>
	/// A crop is grown from the end of its maturity time until it wilts.
	/// </summary>
	public bool IsFarmPlotGrown (mIsoObjectExt farmPlot)
	{
		if (IsFarmPlotEmpty (farmPlot) || IsFarmPlotWilted (farmPlot)) {
			return false;
		}
		return SecondsUntilGrown (farmPlot) <= 0;
	}

	/// <summary>
	/// A grown crop wilts when it is not harvested within its wilt time; crops without a wilt time
	/// never wilt.
	/// </summary>
	public bool IsFarmPlotWilted (mIsoObjectExt farmPlot)
	{
		if (IsFarmPlotEmpty (farmPlot) || farmPlot.WiltTime <= 0) {
			return false;
		}
		return Singleton<cData>.Instance.GameData.GameTimer >= PlantedTime (farmPlot) + farmPlot.MaturityTime + farmPlot.WiltTime;
	}

	/// <summary>
	/// Seconds until a planted crop is grown; zero or less once it is.
	/// </summary>
	public int SecondsUntilGrown (mIsoObjectExt farmPlot)
	{
		return PlantedTime (farmPlot) + farmPlot.MaturityTime - Singleton<cData>.Instance.GameData.GameTimer;
	}

	/// <summary>
	/// Planting sets TimeStamp; a plot read from the inventory has its own crop time stamp.
	/// </summary>
	private int PlantedTime (mIsoObjectExt farmPlot)
	{
		return Mathf.Max (farmPlot.TimeStamp, farmPlot.CropTimeStamp);
	}

	/// <summary>
	/// Called every second by cIso.Tick: a plot planted on the server ends its planting bar and
	/// shows its crop.
	/// </summary>
	public void Tick ()
	{
		foreach (mIsoObjectExt farmPlot in plantingPlots.ToArray ()) {
			if (!IsFarmPlotEmpty (farmPlot)) {
				PlantingFinished (farmPlot);
			}
		}
	}

	#endregion

	#region PLANTING

	/// <summary>
	/// The plant button of an empty plot: the crop dialog lists the crops of the catalog.
	/// </summary>
	public void OpenCropDialog (mIsoObjectExt farmPlot)
	{
		if (farmPlot == null || !IsFarmPlotEmpty (farmPlot) || cropDialogPlot != null) {
			return;
		}
		cropDialogPlot = farmPlot;
		Singleton<cCropDialog>.Instance.LoadCropItems (farmPlot);
		Singleton<cViewStack>.Instance.PushView (Singleton<cCropDialog>.Instance.cropRef.gameObject, CloseCropDialog, ViewScreen.Dialog);
	}

	public void CloseCropDialog ()
	{
		ClosePlantConfirmation ();
		DestroyCropDialog ();
	}

	private void DestroyCropDialog ()
	{
		if (Singleton<cCropDialog>.Instance.cropRef != null) {
			Singleton<cViewStack>.Instance.PopView (Singleton<cCropDialog>.Instance.cropRef.gameObject);
			Object.Destroy (Singleton<cCropDialog>.Instance.cropRef.gameObject);
			Singleton<cCropDialog>.Instance.cropRef = null;
		}
		cropDialogPlot = null;
		selectedCrop = null;
	}

	/// <summary>
	/// A crop cell was tapped: an unlocked crop opens the plant confirmation. The crop is found by
	/// the name its cell shows.
	/// </summary>
	public void CropItemTapped (rCropItem itemRefs)
	{
		mIsoObjectExt crop = FindCrop (itemRefs.cropName.text);
		if (crop == null || crop.UnlockLevel > Singleton<cData>.Instance.PlayerData.Level) {
			return;
		}
		selectedCrop = crop;
		Singleton<cCropDialog>.Instance.SelectedCropItem (crop);
		ShowPlantConfirmation (crop);
	}

	private mIsoObjectExt FindCrop (string cropName)
	{
		foreach (KeyValuePair<string, object> pair in Singleton<cData>.Instance.GameData.CropItems) {
			mIsoObjectExt crop = pair.Value as mIsoObjectExt;
			if (crop != null && Singleton<cLocale>.Instance.GetLocalizedDynamicString (crop.MultiLingualItemName, crop.ItemName) == cropName) {
				return crop;
			}
		}
		return null;
	}

	private void ShowPlantConfirmation (mIsoObjectExt crop)
	{
		ClosePlantConfirmation ();
		GameObject plantView = Object.Instantiate (Resources.Load (CROP_PLANT_VIEW)) as GameObject;
		plantView.transform.parent = Singleton<cCropDialog>.Instance.cropRef.transform;
		plantView.transform.localPosition = Vector3.zero;
		plantView.transform.localScale = Vector3.one;
		rCropPlant plantRef = plantView.GetComponent<rCropPlant> ();
		plantRef.cropPlant = plantView;
		plantRef.cropName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (crop.MultiLingualItemName, crop.ItemName);
		Singleton<cCatalog>.Instance.GetUIImage (crop, plantRef.cropImage);
		plantRef.costCoins.text = crop.Coins.ToString ();
		plantRef.growTime.text = GenericHelper.ConvertAndLocalizedSecondsToMinute (crop.MaturityTime);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ISO_PLANT", plantRef.plantLabel);
		Singleton<cCropDialog>.Instance.cropPlantRef = plantRef;
	}

	public void ClosePlantConfirmation ()
	{
		rCropPlant plantRef = Singleton<cCropDialog>.Instance.cropPlantRef;
		if (plantRef != null && plantRef.cropPlant != null) {
			Object.Destroy (plantRef.cropPlant);
		}
	}

	/// <summary>
	/// The plant button of the confirmation: the crop is bought for the plot on the server; the
	/// answer plants it (cCropDialog.PlantCrops) and the next tick shows it.
	/// </summary>
	public void PlantSelectedCrop ()
	{
		mIsoObjectExt farmPlot = cropDialogPlot;
		mIsoObjectExt crop = selectedCrop;
		if (farmPlot == null || crop == null) {
			return;
		}
		int canPurchase = Singleton<cMarketPurchase>.Instance.CanPurchase (crop);
		if (canPurchase == 2) {
			return;
		}
		int purchaseFromVault = canPurchase == 1 ? 1 : 0;
		plantingPlots.Add (farmPlot);
		Singleton<cIsoUI>.Instance.PlantStart (farmPlot);

		// The confirmation stays until the answer: PlantCrops destroys it.
		rCropPlant plantRef = Singleton<cCropDialog>.Instance.cropPlantRef;
		if (plantRef != null && plantRef.cropPlant != null) {
			plantRef.cropPlant.transform.parent = null;
			NGUITools.SetActive (plantRef.cropPlant, false);
		}
		DestroyCropDialog ();
		Singleton<cCropServer>.Instance.DoPurchaseCropPlant (crop, farmPlot, purchaseFromVault);
	}

	private void PlantingFinished (mIsoObjectExt farmPlot)
	{
		plantingPlots.Remove (farmPlot);
		farmPlot.CropTimeStamp = farmPlot.TimeStamp;
		Singleton<cIsoUI>.Instance.PlantComplete (farmPlot);
		RefreshPlotSprite (farmPlot);
		Singleton<cHUD>.Instance.RefreshHudLabels ();
	}

	#endregion

	#region HARVEST, REVIVE, CLEAN

	/// <summary>
	/// Harvests a grown plot on the server: the player gets the crop's coins and experience and the
	/// plot is empty again.
	/// </summary>
	public void Harvest (mIsoObjectExt farmPlot)
	{
		if (farmPlot == null || !IsFarmPlotGrown (farmPlot) || harvestingPlots.Contains (farmPlot) || Singleton<cIsoUI>.Instance.IsBusy (farmPlot.InstanceId)) {
			return;
		}
		harvestingPlots.Add (farmPlot);
		Singleton<cIsoUI>.Instance.HarvestStart (farmPlot);
		string url = HARVEST_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + farmPlot.InstanceId;
		Singleton<cServer>.Instance.SendGetRequest (url, (System.Collections.Generic.Dictionary<string, object> responseDict) => {
			harvestingPlots.Remove (farmPlot);
			Dictionary<string, object> userDataDict = GenericHelper.GetDictionary (kServer.GSI_USER_MARKET_DATA, responseDict);
			if (userDataDict != null) {
				Singleton<cData>.Instance.UpdateUserData (userDataDict);
			}
			EmptyPlot (farmPlot);
			Singleton<cIsoUI>.Instance.HarvestComplete (farmPlot);
			Singleton<cHUD>.Instance.RefreshHudLabels ();
			Singleton<cDominion>.Instance.Refresh ();
		}, () => {
			harvestingPlots.Remove (farmPlot);
			Singleton<cIsoUI>.Instance.CancelHarvestBar (farmPlot);
		}, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// A wilted plot asks whether to revive the crop (with a regrowth potion) or clean the plot.
	/// </summary>
	public void ShowReviveDialog (mIsoObjectExt farmPlot)
	{
		Singleton<cYesNoDialog>.Instance.Show ("KEY_CROPS_WILTED", "KEY_REVIVE_CROPS_MESSAGE", "KEY_REVIVE", "KEY_CLEAN", () => Revive (farmPlot), () => Clean (farmPlot), false, 0);
	}

	/// <summary>
	/// Uses a regrowth potion: the crop grows again from now. Without a potion the plot is cleaned.
	/// </summary>
	public void Revive (mIsoObjectExt farmPlot)
	{
		mIsoObjectExt regrowth = Singleton<cData>.Instance.GameData.ReGrowthBoostObject;
		if (regrowth == null || regrowth.OwnedCount <= 0) {
			Clean (farmPlot);
			return;
		}
		Singleton<cIsoUI>.Instance.ReviveStart (farmPlot);
		regrowth.OwnedCount--;
		farmPlot.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
		farmPlot.CropTimeStamp = farmPlot.TimeStamp;
		RefreshPlotSprite (farmPlot);
		Singleton<cIsoUI>.Instance.ReviveComplete (farmPlot);
	}

	/// <summary>
	/// Removes a wilted crop; the plot is empty again.
	/// </summary>
	public void Clean (mIsoObjectExt farmPlot)
	{
		Singleton<cIsoUI>.Instance.CleanStart (farmPlot);
		EmptyPlot (farmPlot);
		Singleton<cIsoUI>.Instance.CleanComplete (farmPlot);
	}

	private void EmptyPlot (mIsoObjectExt farmPlot)
	{
		farmPlot.CropItemID = kIso.NO_CROP_ITEM_ID;
		farmPlot.CropTimeStamp = 0;
		RefreshPlotSprite (farmPlot);
	}

	private void RefreshPlotSprite (mIsoObjectExt farmPlot)
	{
		IsoObject isoObject = farmPlot.IsoUserData as IsoObject;
		if (isoObject != null && Singleton<cIso>.Instance.isoLib != null) {
			Singleton<cIso>.Instance.SetObjectSprite (isoObject);
		}
	}

	#endregion
}
