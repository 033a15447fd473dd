/*
 * Keeps the device-stored settings and progress flags in fields, which Load fills from Unity
 * PlayerPrefs on Awake and SavePrefs writes back together before flushing to disk. Property
 * setters only change the fields, so a change reaches the device only when SavePrefs runs later;
 * IsTutorialCompleted is the one setter that writes through at once. Booleans are stored as the
 * ints 1 and 0, the timestamp as a decimal string, and the two collections as JSON through
 * fastJSON. GetInt and SetInt go straight to PlayerPrefs for keys this class does not hold.
 */
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

/// <summary>
/// The values the game keeps on the device between sessions, on Unity's PlayerPrefs. They are read
/// by Load (and when first used) and written together by SavePrefs.
/// </summary>
public class cPlayerPrefs : Singleton<cPlayerPrefs>
{
	private const string ANNOUNCEMENT_TIMESTAMP_KEY = "ANNOUNCEMENT_TIMESTAMP";
	private const string BATCH_EDIT_OBJECTS_KEY = "BATCH_EDIT_OBJECTS";
	private const string AUTO_DRINK_KEY = "IS_AUTO_DRINK_ENABLE";
	private const string ITEM_PACK_REMOVED_KEY = "IS_ITEM_PACK_REMOVED_FROM_MARKET";
	private const string TOURNAMENT_RESULT_SHOWN_KEY = "IS_TOURNAMENT_RESULT_SHOWN";
	private const string TUTORIAL_COMPLETED_KEY = "IS_TUTORIAL_COMPLETED";
	private const string STORED_REWARD_ITEMS_KEY = "STORED_REWARD_ITEM_LIST";
	private const string USER_LANGUAGE_KEY = "USER_LANGUAGE";
	private const string MUSIC_KEY = "IS_MUSIC_ENABLE";
	private const string SFX_KEY = "IS_SFX_ENABLE";

	private int currentContinent;
	private int currentZone;
	private int currentHub;
	private bool isHubMapOpenedPreviously;
	private bool isTutorialCompleted;
	/// <summary>
	/// These three default to true here and in Load (default 1), so auto drink, music and sound
	/// start on for a new device.
	/// </summary>
	private bool isAutoDrinkEnable = true;
	private bool isItemPackRemovedFromMarket;
	private bool isTournamentResultShown;
	private bool isMusicEnable = true;
	private bool isSfxEnable = true;
	private long announcementTimestamp;
	private Dictionary<string, object> batchEditObjects;
	private List<string> storedRewardItemList;
	private string userLanguage;

	protected cPlayerPrefs()
	{
	}

	void Awake()
	{
		Load();
	}

	public void Load()
	{
		// Each absent key falls back to its default, and a stored bool counts as true only when it
		// is exactly 1, so any other stored int reads as false.
		currentContinent = PlayerPrefs.GetInt(kServer.UDK_CURRENT_CONTINENT, 0);
		currentZone = PlayerPrefs.GetInt(kServer.UDK_CURRENT_ZONE, 0);
		currentHub = PlayerPrefs.GetInt(kServer.UDK_CURRENT_HUB, 0);
		isHubMapOpenedPreviously = PlayerPrefs.GetInt(kServer.UDK_ARE_JOBS_OPENED_PREVIOUSLY, 0) == 1;
		isTutorialCompleted = PlayerPrefs.GetInt(TUTORIAL_COMPLETED_KEY, 0) == 1;
		isAutoDrinkEnable = PlayerPrefs.GetInt(AUTO_DRINK_KEY, 1) == 1;
		isItemPackRemovedFromMarket = PlayerPrefs.GetInt(ITEM_PACK_REMOVED_KEY, 0) == 1;
		isTournamentResultShown = PlayerPrefs.GetInt(TOURNAMENT_RESULT_SHOWN_KEY, 0) == 1;
		isMusicEnable = PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
		isSfxEnable = PlayerPrefs.GetInt(SFX_KEY, 1) == 1;
		// A stored timestamp that fails to parse leaves announcementTimestamp at 0, because
		// TryParse writes 0 on failure.
		long.TryParse(PlayerPrefs.GetString(ANNOUNCEMENT_TIMESTAMP_KEY, "0"), out announcementTimestamp);
		// An empty, unparseable or non-object value leaves batchEditObjects null rather than an
		// empty dictionary.
		batchEditObjects = ParseJson(PlayerPrefs.GetString(BATCH_EDIT_OBJECTS_KEY, string.Empty)) as Dictionary<string, object>;
		// ReadStringList never returns null, so storedRewardItemList is a list even when nothing
		// is stored.
		storedRewardItemList = ReadStringList(PlayerPrefs.GetString(STORED_REWARD_ITEMS_KEY, string.Empty));
		userLanguage = PlayerPrefs.GetString(USER_LANGUAGE_KEY, string.Empty);
	}

	public void SavePrefs()
	{
		PlayerPrefs.SetInt(kServer.UDK_CURRENT_CONTINENT, currentContinent);
		PlayerPrefs.SetInt(kServer.UDK_CURRENT_ZONE, currentZone);
		PlayerPrefs.SetInt(kServer.UDK_CURRENT_HUB, currentHub);
		PlayerPrefs.SetInt(kServer.UDK_ARE_JOBS_OPENED_PREVIOUSLY, isHubMapOpenedPreviously ? 1 : 0);
		PlayerPrefs.SetInt(TUTORIAL_COMPLETED_KEY, isTutorialCompleted ? 1 : 0);
		PlayerPrefs.SetInt(AUTO_DRINK_KEY, isAutoDrinkEnable ? 1 : 0);
		PlayerPrefs.SetInt(ITEM_PACK_REMOVED_KEY, isItemPackRemovedFromMarket ? 1 : 0);
		PlayerPrefs.SetInt(TOURNAMENT_RESULT_SHOWN_KEY, isTournamentResultShown ? 1 : 0);
		PlayerPrefs.SetInt(MUSIC_KEY, isMusicEnable ? 1 : 0);
		PlayerPrefs.SetInt(SFX_KEY, isSfxEnable ? 1 : 0);
		PlayerPrefs.SetString(ANNOUNCEMENT_TIMESTAMP_KEY, announcementTimestamp.ToString());
		// A null or empty batch removes the key, so the next Load sees null again instead of an
		// empty object.
		if (batchEditObjects != null && batchEditObjects.Count > 0)
		{
			PlayerPrefs.SetString(BATCH_EDIT_OBJECTS_KEY, JSON.ToJSON(batchEditObjects));
		}
		else
		{
			PlayerPrefs.DeleteKey(BATCH_EDIT_OBJECTS_KEY);
		}
		// A null list is saved as an empty JSON array, so Load reads back an empty list.
		PlayerPrefs.SetString(STORED_REWARD_ITEMS_KEY, JSON.ToJSON(storedRewardItemList ?? new List<string>()));
		// An empty language is not written, so a stored choice survives a save made before the
		// field was set; once stored, it cannot be cleared through this method.
		if (!string.IsNullOrEmpty(userLanguage))
		{
			PlayerPrefs.SetString(USER_LANGUAGE_KEY, userLanguage);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Removes the key from the device; a key this class keeps also goes back to its default.
	/// </summary>
	public void DeletePrefKey(string key)
	{
		// Only the two collection keys reset their fields here; for any other key the field keeps
		// its value in memory, and the next SavePrefs writes it back.
		PlayerPrefs.DeleteKey(key);
		if (key == BATCH_EDIT_OBJECTS_KEY)
		{
			batchEditObjects = null;
		}
		else if (key == STORED_REWARD_ITEMS_KEY)
		{
			storedRewardItemList = new List<string>();
		}
		PlayerPrefs.Save();
	}

	public int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	/// <summary>
	/// Value comes before key, the reverse of PlayerPrefs.SetInt, and each call saves to disk at
	/// once.
	/// </summary>
	public void SetInt(int value, string key)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public int CurrentContinent
	{
		get { return currentContinent; }
		set { currentContinent = value; }
	}

	public int CurrentZone
	{
		get { return currentZone; }
		set { currentZone = value; }
	}

	public int CurrentHub
	{
		get { return currentHub; }
		set { currentHub = value; }
	}

	public bool IsHubMapOpenedPreviously
	{
		get { return isHubMapOpenedPreviously; }
		set { isHubMapOpenedPreviously = value; }
	}

	/// <summary>
	/// Kept at once: the tutorial's end is saved when it is set.
	/// </summary>
	public bool IsTutorialCompleted
	{
		get { return isTutorialCompleted; }
		set
		{
			isTutorialCompleted = value;
			PlayerPrefs.SetInt(TUTORIAL_COMPLETED_KEY, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public bool IsAutoDrinkEnable
	{
		get { return isAutoDrinkEnable; }
		set { isAutoDrinkEnable = value; }
	}

	public bool IsItemPackRemovedFromMarket
	{
		get { return isItemPackRemovedFromMarket; }
		set { isItemPackRemovedFromMarket = value; }
	}

	public bool IsTournamentResultShown
	{
		get { return isTournamentResultShown; }
		set { isTournamentResultShown = value; }
	}

	public bool IsMusicEnable
	{
		get { return isMusicEnable; }
		set { isMusicEnable = value; }
	}

	public bool IsSfxEnable
	{
		get { return isSfxEnable; }
		set { isSfxEnable = value; }
	}

	public long AnnouncementTimestamp
	{
		get { return announcementTimestamp; }
		set { announcementTimestamp = value; }
	}

	/// <summary>
	/// Map objects moved but not yet sent to the server, by instance id.
	/// </summary>
	public Dictionary<string, object> BatchEditObjects
	{
		get { return batchEditObjects; }
		set { batchEditObjects = value; }
	}

	public List<string> StoredRewardItemList
	{
		get { return storedRewardItemList; }
		set { storedRewardItemList = value; }
	}

	/// <summary>
	/// The language file code chosen in the settings ("en", "zh"); empty until one is chosen.
	/// </summary>
	public string UserLanguage
	{
		get { return userLanguage; }
		set { userLanguage = value; }
	}

	/// <summary>
	/// Returns null for an empty string and for any text fastJSON fails to parse, so a corrupt
	/// stored value reads as missing instead of throwing during Load.
	/// </summary>
	private static object ParseJson(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;

		try
		{
			return JSON.Parse(json);
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	private static List<string> ReadStringList(string json)
	{
		List<string> list = new List<string>();
		// Null entries are skipped and the others become strings through ToString, so a stored
		// ["a", null, 3] yields "a" and "3".
		List<object> values = ParseJson(json) as List<object>;
		if (values != null)
		{
			foreach (object value in values)
			{
				if (value != null)
				{
					list.Add(value.ToString());
				}
			}
		}
		return list;
	}
}
