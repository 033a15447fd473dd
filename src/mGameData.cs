/*
 * Holds the session's server settings and catalog as one mutable store. UpdateGameData merges each
 * answer over the current values through ReadInt and ReadString, so a key the answer lacks keeps
 * its old value. LoadCatalog empties and refills the per-type item tables and points the three
 * boost objects at the catalog's boost entries. LoadBoostCounts then matches inventory entries
 * against those boost objects, so before LoadCatalog runs it compares against the placeholders
 * made at construction. Server time is kept as a pair of sync values from which the current server
 * time is derived.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's settings and catalog, from the server's start answer (UpdateGameData, LoadCatalog)
/// and the device (sound, auto drink, edited objects). UpdateGameData reads only the keys a
/// dictionary holds, so a later answer (level up, poll) can update part of it. ServerIP stays null
/// unless set, and then cServerHelper uses its own address.
/// </summary>
public class mGameData
{
	/// <summary>
	/// The market screen open at the moment.
	/// </summary>
	public enum UI
	{
		none,
		baseMarket,
		armyMarket,
		expansionsMarket,
		premiumMarket,
		vipMarket
	}

	/// <summary>
	/// The gem sale offered in the premium market; RemainingTime counts down in seconds.
	/// </summary>
	public class SaleItem
	{
		public string SaleId;
		/// <summary>
		/// True only when the server sends exactly the true result string; any other value, or
		/// none, gives false.
		/// </summary>
		public bool EnableSale;
		/// <summary>
		/// Read once from the offer's expiry key; nothing in this class counts it down, and a fresh
		/// sales list replaces the whole SaleItem.
		/// </summary>
		public int RemainingTime;
	}

	/// <summary>
	/// Starts at none; nothing in this class changes it, so callers set it when a market opens or
	/// closes.
	/// </summary>
	public UI currentUI = UI.none;
	public string ServerIP = null;

	#region Server and session

	private string uniqueId;
	private string sessionId;
	/// <summary>
	/// Starts at the true result string, so it reads as enabled until an answer carries the
	/// security key.
	/// </summary>
	private string securityEnabled = kServer.GSV_RESULT_TRUE;
	private int serverTimeOut = kServer.SERVER_TIME_OUT;
	/// <summary>
	/// This and the other field initializers are the values in force until an answer holds the key;
	/// UpdateGameData keeps them across answers that lack it.
	/// </summary>
	private int serverPollInterval = 60;
	private string downloadURL;
	private string catalogVersion;
	private bool startGameTicker;
	private bool isTestMode;
	private bool isSpyMode;
	private bool isPrepModeON;
	/// <summary>
	/// Written together by SyncServerTime. For example, a sync at server time 1000 when the device
	/// clock reads 1003 means that at device time 1013 the server time is 1010.
	/// </summary>
	private int gameServerTimeAtSync;
	private int gameLocalTimeAtSync;
	/// <summary>
	/// Set to the server time at each sync; no method in this class advances it afterwards.
	/// </summary>
	private int gameTimer;
	private int transactionId;
	private Dictionary<int, object> transactionDict = new Dictionary<int, object>();

	#endregion

	#region Player progression and economy

	private int expCurrentLevel;
	private int expToNextLevel;
	/// <summary>
	/// Starts at 100 and, like each setting here, is kept when an answer lacks its key.
	/// </summary>
	private int maxLevelCap = 100;
	private int farmPlotLimit;
	private int farmPlotNextLevel;
	private int minimumBounty;
	private int soldierPrice;
	private int sellBuyRatio = 50;
	private int diamondToCoinRatio = 1;
	private int energyRegen = 300;
	private int staminaRegen = 300;
	private int nextEnergySec;
	private int nextStaminaSec;
	private int attackSkillUnit = 1;
	private int defenseSkillUnit = 1;
	private int energySkillUnit = 1;
	private int staminaSkillUnit = 1;
	private int healthSkillUnit = 1;
	private int energyUnitBonus = 1;
	private int staminaUnitBonus = 1;
	private int healthUnitBonus = 2;
	private int staminaSkillCap;
	private int healthSkillCap;
	private int skillResetCost;
	private int healthPerSoldier;
	private int minimumRaidRep;
	private float jobsEconExp;
	/// <summary>
	/// UpdateGameData reads no key for this cost, only for the flee cost, so it stays 1 unless set
	/// through its property.
	/// </summary>
	private int battleStaminaCost = 1;
	private int fleeStaminaCost = 1;
	private int totalTimeForBattle = 60;
	private int totalTutorialTimeForBattle = 60;
	private int purchaseFromVault;

	#endregion

	#region Social

	private int chatMaxLength = 140;
	/// <summary>
	/// The gift send and open limits are read from the same keys as the alliance settings' gift
	/// limits, so each answer gives both copies the same value.
	/// </summary>
	private int maxGiftSendAllowed;
	private int maxGiftOpenAllowed;
	private int maxGiftDisplayWindow;
	/// <summary>
	/// Created once and updated in place by UpdateAllianceSettings; an object set through the
	/// property is the one later answers update.
	/// </summary>
	private mAllianceSettings allianceSettings = new mAllianceSettings();
	/// <summary>
	/// Kept free of duplicates by AddPlayerToIgnoredPlayersList; matching is by exact,
	/// case-sensitive string equality.
	/// </summary>
	private List<string> ignoredPlayersList = new List<string>();

	#endregion

	#region Device settings

	/// <summary>
	/// These device toggles start on; nothing in this class loads or saves them.
	/// </summary>
	private bool isMusicEnable = true;
	private bool isSfxEnable = true;
	private bool isNotificationsEnabled = true;
	private bool isAutoDrinkEnable = true;
	private bool isTournamentResultShown;
	private Dictionary<string, object> isoEditedObjects = new Dictionary<string, object>();
	private string documentsDirectory;

	#endregion

	#region Catalog and settings tables

	/// <summary>
	/// Replaced by reference in LoadCatalog, so it is the same dictionary the caller passed in.
	/// </summary>
	private Dictionary<string, object> liveCatalogDictionary = new Dictionary<string, object>();
	/// <summary>
	/// The typed tables are created once, then emptied and refilled by each LoadCatalog. They have
	/// getters only, so a reference a caller holds stays the live table across reloads.
	/// </summary>
	private Dictionary<string, object> weaponItems = new Dictionary<string, object>();
	private Dictionary<string, object> armorItems = new Dictionary<string, object>();
	private Dictionary<string, object> vehicleItems = new Dictionary<string, object>();
	private Dictionary<string, object> decorItems = new Dictionary<string, object>();
	private Dictionary<string, object> defenseItems = new Dictionary<string, object>();
	private Dictionary<string, object> groundsItems = new Dictionary<string, object>();
	private Dictionary<string, object> realEstateItems = new Dictionary<string, object>();
	private Dictionary<string, object> expansionItems = new Dictionary<string, object>();
	private Dictionary<string, object> boostItems = new Dictionary<string, object>();
	private Dictionary<string, object> cropItems = new Dictionary<string, object>();
	private Dictionary<string, object> vipItems = new Dictionary<string, object>();
	/// <summary>
	/// Keyed by the catalog's string id; the parsed int id goes to the item's constructor.
	/// </summary>
	private Dictionary<string, mHeroBase> heroBaseItems = new Dictionary<string, mHeroBase>();
	private Dictionary<string, mHeroSkill> skillsDictionary = new Dictionary<string, mHeroSkill>();
	private Dictionary<string, mContinent> continentsItems = new Dictionary<string, mContinent>();
	private Dictionary<string, mZone> zonesItems = new Dictionary<string, mZone>();
	private Dictionary<string, mHub> hubsItems = new Dictionary<string, mHub>();
	private Dictionary<string, mQuest> questItems = new Dictionary<string, mQuest>();
	/// <summary>
	/// Placeholders until LoadCatalog meets a boost with the matching boost code; LoadBoostCounts
	/// compares inventory item ids against whatever these hold at the time.
	/// </summary>
	private mIsoObjectExt boostEnergyObject = new mIsoObjectExt();
	private mIsoObjectExt boostStaminaObject = new mIsoObjectExt();
	private mIsoObjectExt reGrowthBoostObject = new mIsoObjectExt();

	/// <summary>
	/// Null until an answer holds them; after that each keeps the last table sent, and an answer
	/// without the key leaves it unchanged.
	/// </summary>
	private Dictionary<string, object> enhancementSettings;
	private Dictionary<string, object> dailyBonusDict;
	private Dictionary<string, object> leagueTable;
	private Dictionary<string, mLeague> leaguesData = new Dictionary<string, mLeague>();
	/// <summary>
	/// Built from the first tournament settings, then updated in place by later ones.
	/// </summary>
	private mTournament tournament;
	private Dictionary<string, object> vipSettingsDictionary;
	/// <summary>
	/// Set only from altar settings; all three are reassigned whenever those arrive, with no
	/// fallback to the old tables.
	/// </summary>
	private Dictionary<string, object> leaderBonusStatsDictionary;
	private Dictionary<string, object> leftHandBonusStatsDictionary;
	private Dictionary<string, object> rightHandBonusStatsDictionary;
	private Dictionary<string, object> activePromoSplash;
	private Dictionary<string, object> storeItemDictionary = new Dictionary<string, object>();
	private mItemPack currentlyEnabledItemPack;
	/// <summary>
	/// Null until an answer holds a sales list.
	/// </summary>
	private SaleItem salesItem;

	#endregion

	public mGameData()
	{
		// Read once here; afterwards the path changes only through the DocumentsDirectory
		// property.
		documentsDirectory = Application.persistentDataPath;
	}

	/// <summary>
	/// Reads the settings a server answer holds: the start answer has them all, later answers some.
	/// </summary>
	public void UpdateGameData(Dictionary<string, object> dict)
	{
		// A null answer changes nothing.
		if (dict == null)
			return;

		// When the key is absent, ReadString and ReadInt return the current value, which is how a
		// partial answer leaves the other settings alone. A key that is present overwrites the
		// current value with whatever GenericHelper returns for it.
		uniqueId = ReadString(kServer.GSI_UID, dict, uniqueId);
		sessionId = ReadString(kServer.GSI_SESSION_ID, dict, sessionId);
		// The session id can also come nested in the user session data. That value is read after
		// the top-level one, so it wins when both are present.
		Dictionary<string, object> sessionDict = GenericHelper.GetDictionary(kServer.GSI_USER_SESSION_DATA, dict);
		if (sessionDict != null)
		{
			sessionId = ReadString(kServer.GSI_SESSION_ID, sessionDict, sessionId);
		}
		securityEnabled = ReadString(kServer.GSI_SECURITY_ENABLED, dict, securityEnabled);
		serverTimeOut = ReadInt(kServer.GSI_CLIENT_TIMEOUT, dict, serverTimeOut);
		serverPollInterval = ReadInt(kServer.GSI_POLL_INTERVAL, dict, serverPollInterval);
		downloadURL = ReadString(kServer.GSI_DOWNLOAD_URL, dict, downloadURL);
		catalogVersion = ReadString(kServer.GSI_LIVE_CATALOG_VERSION, dict, catalogVersion);
		// Prep mode turns on only for exactly the true result string; any other value turns it
		// off, and an absent key keeps the flag.
		if (dict.ContainsKey(kServer.GSI_ALL_STORES_MAINTENANCE_PREP_MODE))
		{
			isPrepModeON = GenericHelper.GetString(kServer.GSI_ALL_STORES_MAINTENANCE_PREP_MODE, dict) == kServer.GSV_RESULT_TRUE;
		}
		// Every answer that carries the server time resets both sync values.
		if (dict.ContainsKey(kServer.GSI_SERVER_TIME))
		{
			SyncServerTime(GenericHelper.GetInt(kServer.GSI_SERVER_TIME, dict));
		}

		expCurrentLevel = ReadInt(kServer.GSI_EXP_CURRENT_LEVEL, dict, expCurrentLevel);
		expToNextLevel = ReadInt(kServer.GSI_EXP_NEXT_LEVEL, dict, expToNextLevel);
		maxLevelCap = ReadInt(kServer.GSI_MAX_LEVEL_CAP, dict, maxLevelCap);
		farmPlotLimit = ReadInt(kServer.GSI_FARM_PLOT_LIMIT, dict, farmPlotLimit);
		farmPlotNextLevel = ReadInt(kServer.GSI_FARM_PLOT_NEXT_LEVEL, dict, farmPlotNextLevel);
		minimumBounty = ReadInt(kServer.GSI_MINIMUM_BOUNTY_2, dict, minimumBounty);
		soldierPrice = ReadInt(kServer.GSI_SOLDIER_PRICE, dict, soldierPrice);
		sellBuyRatio = ReadInt(kServer.GSI_BUY_SELL_RATIO, dict, sellBuyRatio);
		diamondToCoinRatio = ReadInt(kServer.GSI_DIAMONDS_TO_COIN_RATIO, dict, diamondToCoinRatio);
		energyRegen = ReadInt(kServer.GSI_ENERGY_REGEN, dict, energyRegen);
		staminaRegen = ReadInt(kServer.GSI_STAMINA_REGEN, dict, staminaRegen);
		nextEnergySec = ReadInt(kServer.GSI_NEXT_ENERGY_SECONDS, dict, nextEnergySec);
		nextStaminaSec = ReadInt(kServer.GSI_NEXT_STAMINA_SECONDS, dict, nextStaminaSec);
		attackSkillUnit = ReadInt(kServer.GSI_ATTACK_SKILL_UNIT, dict, attackSkillUnit);
		defenseSkillUnit = ReadInt(kServer.GSI_DEFENSE_SKILL_UNIT, dict, defenseSkillUnit);
		energySkillUnit = ReadInt(kServer.GSI_ENERGY_SKILL_UNIT, dict, energySkillUnit);
		staminaSkillUnit = ReadInt(kServer.GSI_STAMINA_SKILL_UNIT, dict, staminaSkillUnit);
		healthSkillUnit = ReadInt(kServer.GSI_HEALTH_SKILL_UNIT, dict, healthSkillUnit);
		energyUnitBonus = ReadInt(kServer.GSI_ENERGY_UNIT_BONUS, dict, energyUnitBonus);
		staminaUnitBonus = ReadInt(kServer.GSI_STAMINA_UNIT_BONUS, dict, staminaUnitBonus);
		healthUnitBonus = ReadInt(kServer.GSI_HEALTH_UNIT_BONUS, dict, healthUnitBonus);
		staminaSkillCap = ReadInt(kServer.GSI_STAMINA_MAX_SKILL_POINTS, dict, staminaSkillCap);
		healthSkillCap = ReadInt(kServer.GSI_HEALTH_MAX_SKILL_POINTS, dict, healthSkillCap);
		skillResetCost = ReadInt(kServer.GSI_SKILL_RESET_COST, dict, skillResetCost);
		healthPerSoldier = ReadInt(kServer.GSI_HEALTHINCPER_MOB, dict, healthPerSoldier);
		minimumRaidRep = ReadInt(kServer.GSI_MIN_RAID_REP, dict, minimumRaidRep);
		// This value is a float read with GetFloat, so it has its own presence check instead of
		// going through ReadInt.
		if (dict.ContainsKey(kServer.GSI_ECON_JOB_EXP))
		{
			jobsEconExp = GenericHelper.GetFloat(kServer.GSI_ECON_JOB_EXP, dict);
		}
		fleeStaminaCost = ReadInt(kServer.GSI_FLEE_STAMINA_COST, dict, fleeStaminaCost);
		totalTimeForBattle = ReadInt(kServer.GSI_BATTLE_DURATION, dict, totalTimeForBattle);
		totalTutorialTimeForBattle = ReadInt(kServer.GSI_TUTORIAL_BATTLE_EXPIRY, dict, totalTutorialTimeForBattle);

		chatMaxLength = ReadInt(kServer.GSI_CHAT_MAX_LENGTH, dict, chatMaxLength);
		maxGiftSendAllowed = ReadInt(kServer.GSI_GIFT_SEND_MAX, dict, maxGiftSendAllowed);
		maxGiftOpenAllowed = ReadInt(kServer.GSI_GIFT_OPEN_MAX, dict, maxGiftOpenAllowed);
		maxGiftDisplayWindow = ReadInt(kServer.GSI_GIFT_DISPLAY_MAX, dict, maxGiftDisplayWindow);
		// The alliance limits are merged key by key into the same mAllianceSettings object.
		UpdateAllianceSettings(dict);

		// When GetDictionary gives null, the ?? keeps the current table, so only answers that hold
		// a table replace it.
		enhancementSettings = GenericHelper.GetDictionary(kServer.GSI_ENHANCE_SETTINGS, dict) ?? enhancementSettings;
		dailyBonusDict = GenericHelper.GetDictionary(kServer.GSI_DAILY_BONUS_DATA, dict) ?? dailyBonusDict;
		leagueTable = GenericHelper.GetDictionary(kServer.GSI_LEAGUE_SETTINGS, dict) ?? leagueTable;
		vipSettingsDictionary = GenericHelper.GetDictionary(kServer.GSI_VIP_TIERS_CLIENT_SPECIFIC_DETAILS, dict) ?? vipSettingsDictionary;
		activePromoSplash = GenericHelper.GetDictionary(kServer.GSI_SPLASH_IMAGE, dict) ?? activePromoSplash;

		// The first tournament settings build the mTournament. Later settings go to
		// UpdateTournamentItems on that same object, so holders of the reference see the change.
		Dictionary<string, object> tournamentDict = GenericHelper.GetDictionary(kServer.GSI_LEAGUE_TOURNAMENT_SETTINGS, dict);
		if (tournamentDict != null)
		{
			if (tournament == null)
				tournament = new mTournament(tournamentDict);
			else
				tournament.UpdateTournamentItems(tournamentDict);
		}

		// The altar settings hold the stat bonus of each champion slot, by the slot's server key.
		Dictionary<string, object> altarSettings = GenericHelper.GetDictionary(kServer.GSI_ALTAROFHERO_SETTINGS, dict);
		// All three slot tables are reassigned from the altar settings; any slot those settings
		// lack gets whatever GetDictionary returns for it.
		if (altarSettings != null)
		{
			leaderBonusStatsDictionary = GenericHelper.GetDictionary(kServer.GSI_USER_BATTLE_LEADER, altarSettings);
			leftHandBonusStatsDictionary = GenericHelper.GetDictionary(kServer.GSI_USER_LEFT_HAND, altarSettings);
			rightHandBonusStatsDictionary = GenericHelper.GetDictionary(kServer.GSI_USER_RIGHT_HAND, altarSettings);
		}

		// Every sales list makes a new SaleItem, so a list whose sale is disabled still replaces
		// an enabled one.
		Dictionary<string, object> salesDict = GenericHelper.GetDictionary(kServer.GSI_SALES_LIST, dict);
		if (salesDict != null)
		{
			salesItem = new SaleItem();
			salesItem.SaleId = GenericHelper.GetString(kServer.GSI_SALE_ID, salesDict);
			salesItem.EnableSale = GenericHelper.GetString(kServer.GSI_ENABLE_SALE, salesDict) == kServer.GSV_RESULT_TRUE;
			salesItem.RemainingTime = GenericHelper.GetInt(kServer.GSI_OFFER_EXPIRE, salesDict);
		}
	}

	/// <summary>
	/// The game clock is the server's time at sync plus the seconds passed on the device since.
	/// </summary>
	public void SyncServerTime(int serverTime)
	{
		// The device time comes from DateTime.UtcNow, so the device's time zone does not matter. A
		// change to the device clock after a sync does shift the derived time.
		gameServerTimeAtSync = serverTime;
		// The cast to int cuts TotalSeconds to whole seconds.
		gameLocalTimeAtSync = (int)(DateTime.UtcNow - kGlobalConstants.UNIX_EPOCH).TotalSeconds;
		gameTimer = serverTime;
	}

	/// <summary>
	/// Builds the item tables from the catalog (item id to its entry): each entry goes to the table
	/// of its item type, and items marked VIP also to the VIP table.
	/// </summary>
	public void LoadCatalog(Dictionary<string, object> catalog)
	{
		// A null catalog leaves every table as it was.
		if (catalog == null)
			return;

		// The live catalog is replaced by reference before the tables are emptied.
		liveCatalogDictionary = catalog;
		// Each table is emptied first, so an item dropped from the new catalog disappears. The
		// boost objects, the tournament and leaguesData are not reset here.
		weaponItems.Clear();
		armorItems.Clear();
		vehicleItems.Clear();
		decorItems.Clear();
		defenseItems.Clear();
		groundsItems.Clear();
		realEstateItems.Clear();
		expansionItems.Clear();
		boostItems.Clear();
		cropItems.Clear();
		vipItems.Clear();
		heroBaseItems.Clear();
		skillsDictionary.Clear();
		continentsItems.Clear();
		zonesItems.Clear();
		hubsItems.Clear();
		questItems.Clear();

		foreach (KeyValuePair<string, object> entry in catalog)
		{
			// Entries whose value is not a dictionary are skipped.
			Dictionary<string, object> itemDict = entry.Value as Dictionary<string, object>;
			if (itemDict == null)
				continue;

			// The string key stays the table key, and its int value is passed to the constructors,
			// so the key "3001" gives item id 3001.
			int itemID = GenericHelper.IntValue(entry.Key);
			int itemType = GenericHelper.GetInt(kServer.CW_ITEM_TYPE, itemDict);
			// Stays null for skills, cities, zones, hubs and jobs, so those never enter the VIP
			// table, even when they carry the VIP flag.
			object item = null;

			switch (itemType)
			{
			case kServer.TYPE_HERO:
				mHeroBase heroBase = new mHeroBase(itemDict, itemID);
				heroBaseItems[entry.Key] = heroBase;
				item = heroBase;
				break;
			case kServer.TYPE_SKILL:
				skillsDictionary[entry.Key] = new mHeroSkill(itemDict, entry.Key);
				break;
			case kServer.TYPE_CITY:
				continentsItems[entry.Key] = new mContinent(itemDict, itemID);
				break;
			case kServer.TYPE_ZONE:
				zonesItems[entry.Key] = new mZone(itemDict, itemID);
				break;
			case kServer.TYPE_HUB:
				hubsItems[entry.Key] = new mHub(itemDict, itemID);
				break;
			case kServer.TYPE_JOB:
				questItems[entry.Key] = new mQuest(itemDict, itemID);
				break;
			// Every other type goes to its iso table; a type that ItemTable maps to null is
			// dropped without a trace.
			default:
				Dictionary<string, object> table = ItemTable(itemType);
				if (table != null)
				{
					mIsoObjectExt isoItem = new mIsoObjectExt(itemDict, itemID);
					table[entry.Key] = isoItem;
					item = isoItem;
					// Boosts also go through SetBoostObject, so the three boost objects point at
					// this catalog's entries rather than at the placeholders.
					if (itemType == kServer.TYPE_BOOSTS)
					{
						SetBoostObject(isoItem);
					}
				}
				break;
			}

			// The VIP flag must equal 1. A weapon with it set, for example, sits in both
			// weaponItems and vipItems as the same object.
			if (item != null && GenericHelper.GetInt(kServer.CW_IS_VIP_ITEM, itemDict) == 1)
			{
				vipItems[entry.Key] = item;
			}
		}
	}

	/// <summary>
	/// Owned counts of the boosts (energy, stamina, regrowth) from the player's inventory, keyed by
	/// instance id, each entry naming its item (i57) and count (i67).
	/// </summary>
	public void LoadBoostCounts(Dictionary<string, object> inventory)
	{
		// A null inventory changes nothing.
		if (inventory == null)
			return;

		foreach (KeyValuePair<string, object> entry in inventory)
		{
			Dictionary<string, object> itemDict = entry.Value as Dictionary<string, object>;
			// Each entry's item id is compared with the energy, stamina and regrowth boosts in
			// that order; if two boost objects share an id, the first one matches.
			int itemID = GenericHelper.GetInt(kServer.GSI_ITEM_ID, itemDict);
			mIsoObjectExt boost = null;
			if (itemID == boostEnergyObject.ItemID)
				boost = boostEnergyObject;
			else if (itemID == boostStaminaObject.ItemID)
				boost = boostStaminaObject;
			else if (itemID == reGrowthBoostObject.ItemID)
				boost = reGrowthBoostObject;

			// Item id 0 is excluded, so an entry that gives no usable id updates no boost, even if
			// a boost object's id is also 0.
			if (itemID != 0 && boost != null)
			{
				// Each match overwrites the boost's instance id, count and time stamp. With two
				// entries for the same boost, the later one in enumeration order wins.
				boost.InstanceId = entry.Key;
				boost.OwnedCount = GenericHelper.GetInt(kServer.GSI_ITEM_COUNT, itemDict);
				boost.TimeStamp = GenericHelper.GetInt(kServer.GSI_TIME_STAMP, itemDict);
			}
		}
	}

	/// <summary>
	/// A boost bought or refilled: into the inventory, with its count.
	/// </summary>
	public void AddItemToPlayerInventory(mIsoObjectExt item)
	{
		// The counter is set to the item's OwnedCount, so OwnedCount must already hold the new
		// total before this call.
		Singleton<cInventory>.Instance.AddItemToInventory(item);
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(item.ItemID, item.OwnedCount);
	}

	/// <summary>
	/// A boost used up: out of the inventory, count 0.
	/// </summary>
	public void RemoveItemFromPlayerInventory(mIsoObjectExt item)
	{
		// The counter is set to 0 rather than lowered by one, so this is for a boost with no
		// copies left.
		Singleton<cInventory>.Instance.RemoveItemFromInventoryObjectsDict(item);
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(item.ItemID, 0);
	}

	public void AddPlayerToIgnoredPlayersList(string playerName)
	{
		// Null, empty and duplicate names are ignored.
		if (!string.IsNullOrEmpty(playerName) && !ignoredPlayersList.Contains(playerName))
		{
			ignoredPlayersList.Add(playerName);
		}
	}

	public bool IsPlayerIgnored(string playerName)
	{
		// A null name is never reported as ignored.
		return playerName != null && ignoredPlayersList.Contains(playerName);
	}

	/// <summary>
	/// Maps an item type to its iso table. Real estate and farm plots share one table, and null
	/// marks a type that LoadCatalog drops.
	/// </summary>
	private Dictionary<string, object> ItemTable(int itemType)
	{
		switch (itemType)
		{
		case kServer.TYPE_WEAPONS:
			return weaponItems;
		case kServer.TYPE_ARMOR:
			return armorItems;
		case kServer.TYPE_VEHICLE:
			return vehicleItems;
		case kServer.TYPE_DECOR:
			return decorItems;
		case kServer.TYPE_DEFENSE:
			return defenseItems;
		case kServer.TYPE_GROUNDS:
			return groundsItems;
		case kServer.TYPE_REAL_ESTATE:
		case kServer.TYPE_FARM_PLOTS:
			return realEstateItems;
		case kServer.TYPE_EXPAND:
			return expansionItems;
		case kServer.TYPE_BOOSTS:
			return boostItems;
		case kServer.TYPE_CROPS:
			return cropItems;
		default:
			return null;
		}
	}

	/// <summary>
	/// A boost code that matches none of the three cases changes nothing. A later catalog boost
	/// with the same code replaces the earlier one.
	/// </summary>
	private void SetBoostObject(mIsoObjectExt boost)
	{
		switch (boost.BoostCode)
		{
		case kServer.GSV_BOOST_ENERGY:
			boostEnergyObject = boost;
			break;
		case kServer.GSV_BOOST_STAMINA:
			boostStaminaObject = boost;
			break;
		case kServer.GSV_BOOST_RE_GROW:
			reGrowthBoostObject = boost;
			break;
		}
	}

	private void UpdateAllianceSettings(Dictionary<string, object> dict)
	{
		// Each limit keeps its current value when the answer lacks its key, through the same
		// ReadInt as UpdateGameData.
		allianceSettings.AllianceNameLength = ReadInt(kServer.GSI_GUILD_NAME_MAX_LENGTH, dict, allianceSettings.AllianceNameLength);
		allianceSettings.AllianceDescLength = ReadInt(kServer.GSI_GUILD_DESC_MAX_LENGTH, dict, allianceSettings.AllianceDescLength);
		allianceSettings.AllianceNameMinLength = ReadInt(kServer.GSI_GUILD_NAME_MIN_LENGTH, dict, allianceSettings.AllianceNameMinLength);
		allianceSettings.AllianceDescMinLength = ReadInt(kServer.GSI_GUILD_DESC_MIN_LENGTH, dict, allianceSettings.AllianceDescMinLength);
		allianceSettings.AllianceCreateCost = ReadInt(kServer.GSI_GUILD_CREATE_COST, dict, allianceSettings.AllianceCreateCost);
		allianceSettings.AllianceMinCreateLevel = ReadInt(kServer.GSI_GUILD_MIN_CREATE_LEVEL, dict, allianceSettings.AllianceMinCreateLevel);
		allianceSettings.AllianceMinJoinLevel = ReadInt(kServer.GSI_GUILD_MIN_JOIN_LEVEL, dict, allianceSettings.AllianceMinJoinLevel);
		allianceSettings.AllianceMaxMembers = ReadInt(kServer.GSI_GUILD_MAX_MEMBERS, dict, allianceSettings.AllianceMaxMembers);
		allianceSettings.AllianceMaxVpCount = ReadInt(kServer.GSI_GUILD_MAX_VPS, dict, allianceSettings.AllianceMaxVpCount);
		allianceSettings.AllianceRenameCost = ReadInt(kServer.GSI_GUILD_RENAME_COST, dict, allianceSettings.AllianceRenameCost);
		allianceSettings.AlliancePageSize = ReadInt(kServer.GSI_GUILD_PAGE_SIZE, dict, allianceSettings.AlliancePageSize);
		allianceSettings.AllianceGiftSendMax = ReadInt(kServer.GSI_GIFT_SEND_MAX, dict, allianceSettings.AllianceGiftSendMax);
		allianceSettings.AllianceGiftOpenMax = ReadInt(kServer.GSI_GIFT_OPEN_MAX, dict, allianceSettings.AllianceGiftOpenMax);
		// The rank settings list is replaced whole when present and kept otherwise.
		List<object> rankSettings = GenericHelper.GetList(kServer.GSI_GUILD_RANK_SETTINGS, dict);
		if (rankSettings != null)
		{
			allianceSettings.AllianceRanksSettingArray = rankSettings;
		}
	}

	/// <summary>
	/// The dictionary must not be null; UpdateGameData returns early on null before any call. A
	/// present key still goes through GetInt, whatever its value.
	/// </summary>
	private static int ReadInt(string key, Dictionary<string, object> dict, int currentValue)
	{
		return dict.ContainsKey(key) ? GenericHelper.GetInt(key, dict) : currentValue;
	}

	private static string ReadString(string key, Dictionary<string, object> dict, string currentValue)
	{
		return dict.ContainsKey(key) ? GenericHelper.GetString(key, dict) : currentValue;
	}

	#region Properties

	/// <summary>
	/// Plain pass-through properties; a value set here is overwritten by the next answer that holds
	/// its key.
	/// </summary>
	public string UniqueId { get { return uniqueId; } set { uniqueId = value; } }
	public string SessionId { get { return sessionId; } set { sessionId = value; } }
	public string SecurityEnabled { get { return securityEnabled; } set { securityEnabled = value; } }
	public int ServerTimeOut { get { return serverTimeOut; } set { serverTimeOut = value; } }
	public int ServerPollInterval { get { return serverPollInterval; } set { serverPollInterval = value; } }
	public string DownloadURL { get { return downloadURL; } set { downloadURL = value; } }
	public string CatalogVersion { get { return catalogVersion; } set { catalogVersion = value; } }
	public bool StartGameTicker { get { return startGameTicker; } set { startGameTicker = value; } }
	public bool IsTestMode { get { return isTestMode; } set { isTestMode = value; } }
	public bool IsSpyMode { get { return isSpyMode; } set { isSpyMode = value; } }
	public bool IsPrepModeON { get { return isPrepModeON; } set { isPrepModeON = value; } }
	public int GameServerTimeAtSync { get { return gameServerTimeAtSync; } set { gameServerTimeAtSync = value; } }
	public int GameLocalTimeAtSync { get { return gameLocalTimeAtSync; } set { gameLocalTimeAtSync = value; } }
	public int GameTimer { get { return gameTimer; } set { gameTimer = value; } }
	public int TransactionId { get { return transactionId; } set { transactionId = value; } }
	public Dictionary<int, object> TransactionDict { get { return transactionDict; } set { transactionDict = value; } }

	public int ExpCurrentLevel { get { return expCurrentLevel; } set { expCurrentLevel = value; } }
	public int ExpToNextLevel { get { return expToNextLevel; } set { expToNextLevel = value; } }
	public int MaxLevelCap { get { return maxLevelCap; } set { maxLevelCap = value; } }
	public int FarmPlotLimit { get { return farmPlotLimit; } set { farmPlotLimit = value; } }
	public int FarmPlotNextLevel { get { return farmPlotNextLevel; } set { farmPlotNextLevel = value; } }
	public int MinimumBounty { get { return minimumBounty; } set { minimumBounty = value; } }
	public int SoldierPrice { get { return soldierPrice; } set { soldierPrice = value; } }
	public int SellBuyRatio { get { return sellBuyRatio; } set { sellBuyRatio = value; } }
	public int DiamondToCoinRatio { get { return diamondToCoinRatio; } set { diamondToCoinRatio = value; } }
	public int EnergyRegen { get { return energyRegen; } set { energyRegen = value; } }
	public int StaminaRegen { get { return staminaRegen; } set { staminaRegen = value; } }
	public int NextEnergySec { get { return nextEnergySec; } set { nextEnergySec = value; } }
	public int NextStaminaSec { get { return nextStaminaSec; } set { nextStaminaSec = value; } }
	public int AttackSkillUnit { get { return attackSkillUnit; } set { attackSkillUnit = value; } }
	public int DefenseSkillUnit { get { return defenseSkillUnit; } set { defenseSkillUnit = value; } }
	public int EnergySkillUnit { get { return energySkillUnit; } set { energySkillUnit = value; } }
	public int StaminaSkillUnit { get { return staminaSkillUnit; } set { staminaSkillUnit = value; } }
	public int HealthSkillUnit { get { return healthSkillUnit; } set { healthSkillUnit = value; } }
	public int EnergyUnitBonus { get { return energyUnitBonus; } set { energyUnitBonus = value; } }
	public int StaminaUnitBonus { get { return staminaUnitBonus; } set { staminaUnitBonus = value; } }
	public int HealthUnitBonus { get { return healthUnitBonus; } set { healthUnitBonus = value; } }
	public int StaminaSkillCap { get { return staminaSkillCap; } set { staminaSkillCap = value; } }
	public int HealthSkillCap { get { return healthSkillCap; } set { healthSkillCap = value; } }
	public int SkillResetCost { get { return skillResetCost; } set { skillResetCost = value; } }
	public int HealthPerSoldier { get { return healthPerSoldier; } set { healthPerSoldier = value; } }
	public int MinimumRaidRep { get { return minimumRaidRep; } set { minimumRaidRep = value; } }
	public float JobsEconExp { get { return jobsEconExp; } set { jobsEconExp = value; } }
	public int BattleStaminaCost { get { return battleStaminaCost; } set { battleStaminaCost = value; } }
	public int FleeStaminaCost { get { return fleeStaminaCost; } set { fleeStaminaCost = value; } }
	public int TotalTimeForBattle { get { return totalTimeForBattle; } set { totalTimeForBattle = value; } }
	public int TotalTutorialTimeForBattle { get { return totalTutorialTimeForBattle; } set { totalTutorialTimeForBattle = value; } }
	public int PurchaseFromVault { get { return purchaseFromVault; } set { purchaseFromVault = value; } }

	public int ChatMaxLength { get { return chatMaxLength; } set { chatMaxLength = value; } }
	public int MaxGiftSendAllowed { get { return maxGiftSendAllowed; } set { maxGiftSendAllowed = value; } }
	public int MaxGiftOpenAllowed { get { return maxGiftOpenAllowed; } set { maxGiftOpenAllowed = value; } }
	public int MaxGiftDisplayWindow { get { return maxGiftDisplayWindow; } set { maxGiftDisplayWindow = value; } }
	public mAllianceSettings AllianceSettings { get { return allianceSettings; } set { allianceSettings = value; } }
	public List<string> IgnoredPlayersList { get { return ignoredPlayersList; } set { ignoredPlayersList = value; } }

	public bool IsMusicEnable { get { return isMusicEnable; } set { isMusicEnable = value; } }
	public bool IsSfxEnable { get { return isSfxEnable; } set { isSfxEnable = value; } }
	public bool IsNotificationsEnabled { get { return isNotificationsEnabled; } set { isNotificationsEnabled = value; } }
	public bool IsAutoDrinkEnable { get { return isAutoDrinkEnable; } set { isAutoDrinkEnable = value; } }
	public bool IsTournamentResultShown { get { return isTournamentResultShown; } set { isTournamentResultShown = value; } }
	public Dictionary<string, object> IsoEditedObjects { get { return isoEditedObjects; } set { isoEditedObjects = value; } }
	public string DocumentsDirectory { get { return documentsDirectory; } set { documentsDirectory = value; } }

	public Dictionary<string, object> LiveCatalogDictionary { get { return liveCatalogDictionary; } set { liveCatalogDictionary = value; } }
	public Dictionary<string, object> WeaponItems { get { return weaponItems; } }
	public Dictionary<string, object> ArmorItems { get { return armorItems; } }
	public Dictionary<string, object> VehicleItems { get { return vehicleItems; } }
	public Dictionary<string, object> DecorItems { get { return decorItems; } }
	public Dictionary<string, object> DefenseItems { get { return defenseItems; } }
	public Dictionary<string, object> GroundsItems { get { return groundsItems; } }
	public Dictionary<string, object> RealEstateItems { get { return realEstateItems; } }
	public Dictionary<string, object> ExpansionItems { get { return expansionItems; } }
	public Dictionary<string, object> BoostItems { get { return boostItems; } }
	public Dictionary<string, object> CropItems { get { return cropItems; } }
	public Dictionary<string, object> VipItems { get { return vipItems; } }
	public Dictionary<string, mHeroBase> HeroBaseItems { get { return heroBaseItems; } }
	public Dictionary<string, mHeroSkill> SkillsDictionary { get { return skillsDictionary; } }
	public Dictionary<string, mContinent> ContinentsItems { get { return continentsItems; } }
	public Dictionary<string, mZone> ZonesItems { get { return zonesItems; } }
	public Dictionary<string, mHub> HubsItems { get { return hubsItems; } }
	public Dictionary<string, mQuest> QuestItems { get { return questItems; } }
	/// <summary>
	/// A boost object set here is what LoadBoostCounts matches against until the next LoadCatalog
	/// meets that boost code.
	/// </summary>
	public mIsoObjectExt BoostEnergyObject { get { return boostEnergyObject; } set { boostEnergyObject = value; } }
	public mIsoObjectExt BoostStaminaObject { get { return boostStaminaObject; } set { boostStaminaObject = value; } }
	public mIsoObjectExt ReGrowthBoostObject { get { return reGrowthBoostObject; } set { reGrowthBoostObject = value; } }

	public Dictionary<string, object> EnhancementSettings { get { return enhancementSettings; } set { enhancementSettings = value; } }
	public Dictionary<string, object> DailyBonusDict { get { return dailyBonusDict; } set { dailyBonusDict = value; } }
	public Dictionary<string, object> LeagueTable { get { return leagueTable; } set { leagueTable = value; } }
	public Dictionary<string, mLeague> LeaguesData { get { return leaguesData; } set { leaguesData = value; } }
	public mTournament Tournament { get { return tournament; } set { tournament = value; } }
	public Dictionary<string, object> VipSettingsDictionary { get { return vipSettingsDictionary; } set { vipSettingsDictionary = value; } }
	public Dictionary<string, object> LeaderBonusStatsDictionary { get { return leaderBonusStatsDictionary; } set { leaderBonusStatsDictionary = value; } }
	public Dictionary<string, object> LeftHandBonusStatsDictionary { get { return leftHandBonusStatsDictionary; } set { leftHandBonusStatsDictionary = value; } }
	public Dictionary<string, object> RightHandBonusStatsDictionary { get { return rightHandBonusStatsDictionary; } set { rightHandBonusStatsDictionary = value; } }
	public Dictionary<string, object> ActivePromoSplash { get { return activePromoSplash; } set { activePromoSplash = value; } }
	public Dictionary<string, object> StoreItemDictionary { get { return storeItemDictionary; } set { storeItemDictionary = value; } }
	public mItemPack CurrentlyEnabledItemPack { get { return currentlyEnabledItemPack; } set { currentlyEnabledItemPack = value; } }
	/// <summary>
	/// Setting null removes the sale until an answer brings a new sales list.
	/// </summary>
	public SaleItem SalesItem { get { return salesItem; } set { salesItem = value; } }

	#endregion
}
