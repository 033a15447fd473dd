/*
 * Gathers what the overlay needs about one map object: where to draw (uiPivot, uiCenter, zDepth)
 * and the stats to show, copied from mIsoObjectExt. The constructor projects the object's sprite
 * into isoUI space and copies stats. It then picks income and experience from either the object or
 * its crop, and finally derives sellValue.
 */
using UnityEngine;
using System.Collections.Generic;

public class mIsoUIItemData
{
	public CCSprite sprite; //origin sprite
	public Vector3 uiPivot = Vector3.zero;
	public Vector3 uiCenter = Vector3.zero;
	public int zDepth;
	
	//UI values
	public string name;
	public int count;
	public int attack;
	public int defense;
	public int reputation;
	public int experience;
	public int health;
	public int coins;
	public int diamonds;
	public int army;
	public int stamina;
	public int energy;
	public int maturityTime;
	public int startTime;
	public int income;
	public int ownedCount;
	public int itemType;
	public int currentUpgradeLevel;
	public int id;
	
	public mIsoObjectExt isoObject;
	public int sellValue;

	public mCropMarketItem cropMarketItem;

	/// <summary>
	/// Shared by all instances and keyed by crop id; created on first construction and never
	/// cleared here.
	/// </summary>
	static Dictionary<int, mIsoObjectExt> cropCatalogCache;
	
	public mIsoUIItemData(mIsoObjectExt isoObject)
	{
		if (cropCatalogCache == null)
		{
			cropCatalogCache = new Dictionary<int, mIsoObjectExt>();
		}

		if (isoObject.IsoUserData != null)
		{
			IsoObject item = isoObject.IsoUserData as IsoObject;
			// Depth is the floor of the map z, so UI widgets layer with the map objects.
			zDepth = Mathf.FloorToInt(item.locationOnMap.z);
			if (item.sprite != null) {
				Vector3 initialWorldPos = gState.world.isoCamera.ScreenCamera.WorldToViewportPoint (item.sprite.transform.position);
				Vector3 uiWorldPos = gState.world.uiCamera.GetComponent<Camera> ().ViewportToWorldPoint (initialWorldPos);
				Vector3 localUiPos = gState.world.isoUI.transform.InverseTransformPoint (uiWorldPos);
				localUiPos.z = 0;
				// The pivot sits half the sprite's height plus 10 above its projected position; a
				// sprite 80 high gives 50. uiCenter, starting at zero, gets y -50.
				float uiYOffset = item.sprite.contentSize.height / 2f + 10;
				localUiPos.y += uiYOffset;

				uiPivot = localUiPos;
				uiCenter.y -= uiYOffset;
			}
		}

		//Item specific data
		this.isoObject = isoObject;
		name = cLocale.Instance.GetLocalizedDynamicString(isoObject.MultiLingualItemName, isoObject.ItemName);
		count = cData.Instance.PlayerData.ItemCounterDic.GetValue(isoObject.ItemID);
		attack = isoObject.Attack;
		health = isoObject.Health;
		defense = isoObject.Defense;
		reputation = isoObject.Reputation;
		coins = isoObject.Coins;
		diamonds = isoObject.Diamonds;
		army = isoObject.ArmyCapacity;
		stamina = isoObject.BuildingStamina;
		energy = isoObject.BuildingEnergy;
		maturityTime = isoObject.MaturityTime;
		startTime = isoObject.TimeStamp;
		itemType = isoObject.ItemType;
		id = isoObject.ItemID;
		ownedCount = isoObject.OwnedCount;
		currentUpgradeLevel = isoObject.CurrentUpgradeLevel;

		// When CropItemID differs from this value, income and experience come from the crop, but
		// only once IsFarmPlotGrown is true; otherwise they stay 0.
		if (isoObject.CropItemID != GenericHelper.IntValue("5010"))//For Not FarmPlot item
		{
			mIsoObjectExt crop = GetCrop(isoObject.CropItemID);
			if (cFarming.Instance.IsFarmPlotGrown(isoObject)) {
				income = crop.Income;
				experience = crop.Experience;
			}

			cropMarketItem = mCropMarketData.GetCropMarketItemData(crop);
		}
		else
		{
			income = isoObject.Income;
			experience = isoObject.Experience;
		}

		if (diamonds > 0) {
			// Example: 2 diamonds, ratio 100, SellBuyRatio 50 gives ceil(2*100*50/100) = 100. 75
			// coins at SellBuyRatio 50 gives ceil(37.5) = 38.
			sellValue = (int)Mathf.Ceil (diamonds * cData.Instance.GameData.DiamondToCoinRatio * cData.Instance.GameData.SellBuyRatio / 100.0f);
		} else {
			sellValue = (int)Mathf.Ceil (coins * cData.Instance.GameData.SellBuyRatio / 100.0f);
		}

		// Type 20 multiplies by ownedCount and type 2 by upgrade level, so a type 2 at level 0
		// sells for 0.
		if (isoObject.ItemType == 20)
		{
			sellValue = sellValue * ownedCount;
		}
		else if(isoObject.ItemType == 2)
		{
			sellValue = sellValue * currentUpgradeLevel;
		}
	}
	
	/// <summary>
	/// A cache hit skips the CropItems lookup; a miss reads CropItems by the id's string and stores
	/// the result, even when it is null.
	/// </summary>
	mIsoObjectExt GetCrop(int cropId)
	{
		mIsoObjectExt cropCatalog = null;
		if (cropCatalogCache.ContainsKey(cropId))
		{
			cropCatalog = cropCatalogCache[cropId];
		}
		else
		{
			cropCatalog = cData.Instance.GameData.CropItems[cropId.ToString()] as mIsoObjectExt;
			cropCatalogCache.Add(cropId, cropCatalog);
		}

		return cropCatalog;
	}
}
