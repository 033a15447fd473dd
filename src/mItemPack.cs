/*
 * Combines a server item-pack record with its catalog entry into one offer. The record gives the
 * item id, remaining time, level bounds, price and store product id. The catalog gives the display
 * name, localized names, HUD icon, gem reward and four reward slots. The constructor reads
 * everything once and starts a cached texture search for the icon. Each slot goes through
 * AddRewardItem, which skips ids below 1, stores a catalog entry of type 39 as RewardedHero and
 * turns any other entry into an item, with its count, in RewardItemArray. Afterwards only
 * EnableItemPack, RemainingTime, MinLevel and MaxLevel can be set.
 */
using UnityEngine;
using System.Collections.Generic;

public class mItemPack {
	#region Member Variables

	private bool enableItemPack;
	private int itemID;
	private int remainingTime;
	private int minLevel;
	private int maxLevel;
	private string name;
	private string productID;
	private string price;
	private int itemPackType;
	private int rewardGems;
	private Dictionary<string, object> localizedItemPackNameDictionary;
	private string hudIconImage;
	private mHeroBase rewardedHero;
	private List<mIsoObjectExt> rewardItemArray;

	#endregion 
	
	//---------------------------------------------------------------------------------------------------

	#region Member Properties
	public bool EnableItemPack
	{
		get
		{
			return enableItemPack;
		}
		set
		{
			enableItemPack = value;
		}
	}

	public int ItemID
	{
		get
		{
			return itemID;
		}
	}

	public int RemainingTime
	{
		get
		{
			return remainingTime;
		}
		set
		{
			remainingTime = value;
		}
	}

	public int MinLevel
	{
		get
		{
			return minLevel;
		}
		set
		{
			minLevel = value;
		}
	}

	public int MaxLevel
	{
		get
		{
			return maxLevel;
		}
		set
		{
			maxLevel = value;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public string ProductID {
		get {
			return productID;
		}
	}

	public string Price
	{
		get
		{
			return price;
		}
	}

	public int ItemPackType {
		get {
		return itemPackType;
		}
	}

	public int RewardGems {
		get {
			return rewardGems;
		}
	}

	public Dictionary<string,object> LocalizedItemPackNameDictionary {
		get {
			return localizedItemPackNameDictionary;	
		}
	}

	public string HudIconImage {
		get {
			return hudIconImage;	
		}
	}

	public mHeroBase RewardedHero {
		get
		{
			return rewardedHero;
		}
	}

	public List<mIsoObjectExt> RewardItemArray {
		get
		{
			return rewardItemArray;
		}
	}

	#endregion 
	
	//---------------------------------------------------------------------------------------------------
	
	#region Constructors
	
	public mItemPack (Dictionary<string, object> catalogItemPackDictionary, Dictionary<string, object> itemPackDictionary, int packType)
	{
		this.itemID = GenericHelper.IntValue(GenericHelper.GetValue<string,object>(itemPackDictionary, "i57"));
		this.itemPackType = packType;
		this.remainingTime = GenericHelper.IntValue(GenericHelper.GetValue<string,object>(itemPackDictionary, "i789"));
		// Level bounds are read only for pack type 68. For any other type, MinLevel and MaxLevel
		// stay 0 unless set later.
		if(this.itemPackType == 68) {
			this.minLevel = GenericHelper.IntValue(GenericHelper.GetValue<string,object>(itemPackDictionary, "i3502"));
			this.maxLevel = GenericHelper.IntValue(GenericHelper.GetValue<string,object>(itemPackDictionary,"i3503"));
		}
		this.price = GenericHelper.GetString("i3413",itemPackDictionary);
		// A missing price is shown as a dash rather than left null.
		if(price == null) {
			price = "-";	
		}
		// ToString is called directly on these two looked-up values, so both keys must be present
		// with non-null values, unlike the price, which has a fallback.
		this.productID = GenericHelper.GetValue<string,object>(itemPackDictionary,"i3412").ToString();
		name = GenericHelper.GetValue<string, object>(catalogItemPackDictionary,"itemName").ToString();
		localizedItemPackNameDictionary = GenericHelper.GetValue<string, object>(catalogItemPackDictionary,"itemNameMultiLingual") 	
				as Dictionary<string, object>;
		hudIconImage = GenericHelper.GetString("imageSprite", catalogItemPackDictionary);
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache(hudIconImage);
		this.rewardGems = GenericHelper.IntValue(GenericHelper.GetValue<string,object>(catalogItemPackDictionary, "rewardDiamonds"));
		this.rewardItemArray = new List<mIsoObjectExt>();

		// The hero1 slot always passes a count of 1, while the item slots take their counts from
		// item1Count to item3Count. Slots are processed in the order hero1, item1, item2, item3,
		// which is the order items enter RewardItemArray.
		int itemID = GenericHelper.GetInt("hero1", catalogItemPackDictionary);
		int itemCount = 1;
		AddRewardItem(itemID, itemCount);

		itemID = GenericHelper.GetInt("item1",catalogItemPackDictionary);
		itemCount = GenericHelper.GetInt("item1Count",catalogItemPackDictionary);
		AddRewardItem(itemID,itemCount);

        itemID = GenericHelper.GetInt("item2",catalogItemPackDictionary);
        itemCount = GenericHelper.GetInt("item2Count",catalogItemPackDictionary);
        AddRewardItem(itemID,itemCount);

        itemID = GenericHelper.GetInt("item3",catalogItemPackDictionary);
        itemCount = GenericHelper.GetInt("item3Count",catalogItemPackDictionary);
        AddRewardItem(itemID,itemCount);

    }
	#endregion 
	
	//---------------------------------------------------------------------------------------------------
	
	#region Member Functions

	private void AddRewardItem(int itemID, int count)
	{
		// An id below 1 marks an empty slot and adds nothing.
		if(itemID < 1)
			return;
		
		Dictionary<string, object> catalogItemDict =
			GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary,itemID.ToString())
				as Dictionary<string, object>;

		// Type 39 sets RewardedHero and ignores the count. A later slot of that type overwrites an
		// earlier one.
		int itemType = GenericHelper.GetInt ("itemType", catalogItemDict);
		if (itemType == 39) {
			rewardedHero = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, itemID.ToString());
		} else {
			// Every other type becomes a catalog item whose OwnedCount carries the reward count.
			// For example, item1 = 1201 with item1Count = 5 adds one item that reports 5.
			mIsoObjectExt itemObject = new mIsoObjectExt(catalogItemDict, itemID);
			itemObject.OwnedCount = count;
			rewardItemArray.Add(itemObject);
		}
	}

	#endregion 
	
	//---------------------------------------------------------------------------------------------------
}
