/*
 * Holds an item's catalog definition together with the state of one owned copy of it. The
 * dictionary constructor fills the catalog fields, clamping negative numbers to 0 and the map size
 * to at least one tile. SetInstanceData, called afterwards with an inventory entry, fills the
 * instance fields and overrides the catalog's upgrade level and region when the entry carries
 * them. Keys absent from the entry leave the crop, upgrade level and region untouched, and a
 * missing display info leaves the location untouched. Clone makes a shallow copy detached from the
 * map object, and most instance fields can also be assigned directly.
 */
using System.Collections.Generic;

/// <summary>
/// A catalog item (building, defence, decor, floor, farm plot, crop, boost, weapon, armour, mount
/// ...) and, once the player owns it, its instance: id, counts, time stamps, planted crop and its
/// place on the town map. IsoUserData is the map object (IsoObject) showing it, null when it is
/// not on the map.
/// </summary>
public class mIsoObjectExt
{
	/// <summary>
	/// Item types the tap dialog treats specially.
	/// </summary>
	public enum ItemTypes
	{
		/// <summary>
		/// Each member takes a kServer type constant as its value, so an ItemType int can be
		/// compared with, or cast to, these members directly.
		/// </summary>
		Trap = kServer.TYPE_REAL_ESTATE,
		Def = kServer.TYPE_DEFENSE,
		Plot = kServer.TYPE_FARM_PLOTS
	}

	private int itemID;
	private int itemType;
	private string itemName;
	private Dictionary<string, object> multiLingualItemName;
	private string shortDesc;
	private Dictionary<string, object> multiLingualShortDesc;
	private string longDesc;
	private int unlockLevel;
	private int maxCount;
	private int coins;
	private int diamonds;
	private int attack;
	private int defense;
	private int health;
	private int reputation;
	private int experience;
	private int income;
	private int maturityTime;
	private int wiltTime;
	private int armyCapacity;
	private int buildingEnergy;
	private int buildingStamina;
	private int boostCode;
	private int boostCount;
	private int maxUpgradeLevel;
	private int currentUpgradeLevel;
	private bool isVip;
	/// <summary>
	/// Kept as an int, not a bool. It is 1 when the catalog omits the key, and otherwise whatever
	/// number the catalog gives.
	/// </summary>
	private int isVisible;
	private bool isThemed;
	private bool isDownloadedImage;
	private Dictionary<string, object> displayImage;
	private Dictionary<string, object> cropFullGrownImage;
	private string guiImage;
	private float spriteOffsetX;
	private float spriteOffsetY;
	/// <summary>
	/// Starts at 1 so that objects built by the parameterless constructor, from a null dictionary,
	/// or without a map size still cover one tile.
	/// </summary>
	private int sizeX = 1;
	private int sizeY = 1;

	private string instanceId;
	private int ownedCount;
	private int timeStamp;
	/// <summary>
	/// Holds the kIso no-crop value until instance data carries a crop key.
	/// </summary>
	private int cropItemID = kIso.NO_CROP_ITEM_ID;
	private int cropTimeStamp;
	private bool isStored;
	private int regionID;
	private int locationX;
	private int locationY;
	private bool flipped;
	private string stackingVehicleInstanceId;
	/// <summary>
	/// The map object showing this item. Clone sets it to null in the copy.
	/// </summary>
	private object isoUserData;

	/// <summary>
	/// Leaves every field at its default except the 1 x 1 size and the no-crop crop id.
	/// </summary>
	public mIsoObjectExt ()
	{
	}

	/// <summary>
	/// Reads a catalog entry (the kServer CW_ keys); a null dictionary gives an empty item with the id.
	/// </summary>
	public mIsoObjectExt (Dictionary<string, object> dictionary, int itemID)
	{
		this.itemID = itemID;
		// With no dictionary, only the id is set and the item keeps the parameterless defaults.
		if (dictionary == null) {
			return;
		}
		itemType = GenericHelper.GetInt (kServer.CW_ITEM_TYPE, dictionary);
		itemName = GenericHelper.GetString (kServer.CW_ITEM_NAME, dictionary);
		multiLingualItemName = GenericHelper.GetDictionary (kServer.CW_ITEM_NAME_MULTI_LINGUAL, dictionary);
		shortDesc = GenericHelper.GetString (kServer.CW_SHORT_DESC, dictionary);
		multiLingualShortDesc = GenericHelper.GetDictionary (kServer.CW_MULTI_LINGUAL_SHORT_DESC, dictionary);
		longDesc = GenericHelper.GetString (kServer.CW_LONG_DESC, dictionary);
		// NotNegative turns any negative catalog value into 0: -5 becomes 0, while 12 stays 12.
		unlockLevel = NotNegative (GenericHelper.GetInt (kServer.CW_UNLOCK_LEVEL, dictionary));
		maxCount = NotNegative (GenericHelper.GetInt (kServer.CW_MAX_COUNT, dictionary));
		coins = NotNegative (GenericHelper.GetInt (kServer.CW_COINS, dictionary));
		diamonds = NotNegative (GenericHelper.GetInt (kServer.CW_DIAMONDS, dictionary));
		attack = NotNegative (GenericHelper.GetInt (kServer.CW_ATTACK, dictionary));
		defense = NotNegative (GenericHelper.GetInt (kServer.CW_DEFENSE, dictionary));
		health = NotNegative (GenericHelper.GetInt (kServer.CW_HEALTH, dictionary));
		reputation = NotNegative (GenericHelper.GetInt (kServer.CW_REPUTATION, dictionary));
		experience = NotNegative (GenericHelper.GetInt (kServer.CW_EXPERIENCE, dictionary));
		income = NotNegative (GenericHelper.GetInt (kServer.CW_INCOME, dictionary));
		maturityTime = NotNegative (GenericHelper.GetInt (kServer.CW_MATURITY_TIME, dictionary));
		wiltTime = NotNegative (GenericHelper.GetInt (kServer.CW_WILT_TIME, dictionary));
		armyCapacity = NotNegative (GenericHelper.GetInt (kServer.CW_ARMY_CAPACITY, dictionary));
		buildingEnergy = NotNegative (GenericHelper.GetInt (kServer.CW_ENERGY, dictionary));
		buildingStamina = NotNegative (GenericHelper.GetInt (kServer.CW_STAMINA, dictionary));
		boostCode = NotNegative (GenericHelper.GetInt (kServer.CW_BOOST_CODE, dictionary));
		boostCount = NotNegative (GenericHelper.GetInt (kServer.CW_BOOST_COUNT, dictionary));
		maxUpgradeLevel = NotNegative (GenericHelper.GetInt (kServer.CW_MAX_UPGRADE_LEVEL, dictionary));
		currentUpgradeLevel = NotNegative (GenericHelper.GetInt (kServer.CW_CURRENT_UPGRADE_LEVEL, dictionary));
		// Only 1 counts as true, here and for the other flags below that are read with == 1.
		isVip = GenericHelper.GetInt (kServer.CW_IS_VIP_ITEM, dictionary) == 1;
		// Items are visible unless the catalog says otherwise.
		isVisible = dictionary.ContainsKey (kServer.CW_IS_VISIBLE) ? GenericHelper.GetInt (kServer.CW_IS_VISIBLE, dictionary) : 1;
		isThemed = GenericHelper.GetInt (kServer.CW_IS_THEMED, dictionary) == 1;
		isDownloadedImage = GenericHelper.GetInt (kServer.CW_IS_DOWNLOADED_IMAGE, dictionary) == 1;
		displayImage = GenericHelper.GetDictionary (kServer.CW_IMAGE, dictionary);
		cropFullGrownImage = GenericHelper.GetDictionary (kServer.CW_CROP_FULL_GROWN_IMAGE, dictionary);
		guiImage = GenericHelper.GetString (kServer.CW_IMAGE_SPRITE, dictionary);
		spriteOffsetX = GenericHelper.GetFloat (kServer.CW_SPRITE_OFFSET_X, dictionary);
		spriteOffsetY = GenericHelper.GetFloat (kServer.CW_SPRITE_OFFSET_Y, dictionary);
		// Catalog region. SetInstanceData replaces it when the instance entry has its own region.
		regionID = NotNegative (GenericHelper.GetInt (kServer.CW_REGION_ID, dictionary));

		// Map size is {"x": columns, "y": rows}; an object covers at least one tile.
		Dictionary<string, object> mapSize = GenericHelper.GetDictionary (kServer.CW_MAP_SIZE, dictionary);
		// Each axis is raised to at least 1, so {"x":0,"y":3} gives a 1 x 3 footprint. Without a
		// map size the item stays 1 x 1.
		if (mapSize != null) {
			sizeX = System.Math.Max (1, GenericHelper.GetInt ("x", mapSize));
			sizeY = System.Math.Max (1, GenericHelper.GetInt ("y", mapSize));
		}
	}

	/// <summary>
	/// Takes the values of one owned instance (an entry of the player's inventory, keyed by its
	/// instance id, with the server's keys): counts, time stamps, planted crop, upgrade level, storage
	/// and place on the map (display info: x, y, flipped).
	/// </summary>
	public void SetInstanceData (string instanceId, Dictionary<string, object> dictionary)
	{
		// Stored even when the dictionary is null, so an instance can have an id and no other
		// instance data.
		this.instanceId = instanceId;
		if (dictionary == null) {
			return;
		}
		// A count of 0 or below becomes 1: 0 gives 1, and 3 stays 3. An instance with data
		// therefore always counts as at least one.
		ownedCount = System.Math.Max (1, GenericHelper.GetInt (kServer.GSI_ITEM_COUNT, dictionary));
		timeStamp = NotNegative (GenericHelper.GetInt (kServer.GSI_TIME_STAMP, dictionary));
		// Only a present key changes the crop, so an entry without it keeps the previous crop id
		// or the no-crop value.
		if (dictionary.ContainsKey (kServer.GSI_CROP_ITEM_ID)) {
			cropItemID = GenericHelper.GetInt (kServer.GSI_CROP_ITEM_ID, dictionary);
		}
		cropTimeStamp = NotNegative (GenericHelper.GetInt (kServer.GSI_CROP_TIMESTAMP, dictionary));
		isStored = GenericHelper.GetInt (kServer.GSI_STORED, dictionary) == 1;
		// Overrides the catalog's level. The value is taken as given, without the NotNegative
		// clamp the constructor applies.
		if (dictionary.ContainsKey (kServer.GSI_CURRENT_UPGRADE_LEVEL)) {
			currentUpgradeLevel = GenericHelper.GetInt (kServer.GSI_CURRENT_UPGRADE_LEVEL, dictionary);
		}
		// Follows the same rule: a present key replaces the catalog region as given, and an absent
		// one keeps it.
		if (dictionary.ContainsKey (kServer.GSI_REGION_ID)) {
			regionID = GenericHelper.GetInt (kServer.GSI_REGION_ID, dictionary);
		}
		Dictionary<string, object> displayInfo = GenericHelper.GetDictionary (kServer.GSI_DISPLAY_INFO, dictionary);
		// Without display info, the location and flip keep their earlier values.
		if (displayInfo != null) {
			locationX = GenericHelper.GetInt (kServer.GSI_DISP_X, displayInfo);
			locationY = GenericHelper.GetInt (kServer.GSI_DISP_Y, displayInfo);
			flipped = GenericHelper.GetInt (kServer.GSI_DISP_FLIPPED, displayInfo) == 1;
		}
	}

	/// <summary>
	/// A copy of source (not of this object) that is not on the map; null for a null source.
	/// </summary>
	public mIsoObjectExt Clone (mIsoObjectExt source)
	{
		// Copies the argument, not this instance, so this call can be made on any mIsoObjectExt.
		if (source == null) {
			return null;
		}
		// MemberwiseClone is shallow: the copy shares the source's dictionaries, while value
		// fields and later property sets stay separate per object.
		mIsoObjectExt copy = (mIsoObjectExt)source.MemberwiseClone ();
		// Cleared so that the copy is not tied to the source's map object until it is placed
		// itself.
		copy.isoUserData = null;
		return copy;
	}

	private static int NotNegative (int value)
	{
		return value < 0 ? 0 : value;
	}

	public int ItemID { get { return itemID; } }
	public int ItemType { get { return itemType; } }
	public string ItemName { get { return itemName; } }
	public Dictionary<string, object> MultiLingualItemName { get { return multiLingualItemName; } }
	public string ShortDesc { get { return shortDesc; } }
	public Dictionary<string, object> MultiLingualShortDesc { get { return multiLingualShortDesc; } }
	public string LongDesc { get { return longDesc; } }
	public int UnlockLevel { get { return unlockLevel; } }
	public int MaxCount { get { return maxCount; } set { maxCount = value; } }
	public int Coins { get { return coins; } set { coins = value; } }
	public int Diamonds { get { return diamonds; } }
	public int Attack { get { return attack; } }
	public int Defense { get { return defense; } }
	public int Health { get { return health; } }
	public int Reputation { get { return reputation; } }
	public int Experience { get { return experience; } }
	public int Income { get { return income; } }
	public int MaturityTime { get { return maturityTime; } set { maturityTime = value; } }
	public int WiltTime { get { return wiltTime; } set { wiltTime = value; } }
	public int ArmyCapacity { get { return armyCapacity; } }
	public int BuildingEnergy { get { return buildingEnergy; } }
	public int BuildingStamina { get { return buildingStamina; } }
	public int BoostCode { get { return boostCode; } }
	public int BoostCount { get { return boostCount; } }
	public int MaxUpgradeLevel { get { return maxUpgradeLevel; } }
	public int CurrentUpgradeLevel { get { return currentUpgradeLevel; } set { currentUpgradeLevel = value; } }
	public bool IsVip { get { return isVip; } }
	public int IsVisible { get { return isVisible; } }
	public bool IsThemed { get { return isThemed; } }
	public bool IsDownloadedImage { get { return isDownloadedImage; } }
	public Dictionary<string, object> DisplayImage { get { return displayImage; } }
	public Dictionary<string, object> CropFullGrownImage { get { return cropFullGrownImage; } }
	public string GuiImage { get { return guiImage; } }
	public float SpriteOffsetX { get { return spriteOffsetX; } set { spriteOffsetX = value; } }
	public float SpriteOffsetY { get { return spriteOffsetY; } set { spriteOffsetY = value; } }
	public int SizeX { get { return sizeX; } }
	public int SizeY { get { return sizeY; } }

	/// <summary>
	/// Every instance field below has a setter, so callers can change position, storage or crop
	/// directly without another SetInstanceData call.
	/// </summary>
	public string InstanceId { get { return instanceId; } set { instanceId = value; } }
	public int OwnedCount { get { return ownedCount; } set { ownedCount = value; } }
	public int TimeStamp { get { return timeStamp; } set { timeStamp = value; } }
	public int CropItemID { get { return cropItemID; } set { cropItemID = value; } }
	public int CropTimeStamp { get { return cropTimeStamp; } set { cropTimeStamp = value; } }
	public bool IsStored { get { return isStored; } set { isStored = value; } }
	public int RegionID { get { return regionID; } set { regionID = value; } }
	public int LocationX { get { return locationX; } set { locationX = value; } }
	public int LocationY { get { return locationY; } set { locationY = value; } }
	public bool Flipped { get { return flipped; } set { flipped = value; } }
	public string StackingVehicleInstanceId { get { return stackingVehicleInstanceId; } set { stackingVehicleInstanceId = value; } }
	public object IsoUserData { get { return isoUserData; } set { isoUserData = value; } }
}
