/*
 * Reads a zone's catalog entry once in the constructor and afterwards answers only through
 * getters. The id is passed in by the caller instead of being read from the dictionary.
 * isCompleted is the only field that can change after construction.
 */
using System.Collections.Generic;

/// <summary>
/// A zone of a continent as the catalog defines it. Only the completion flag changes afterwards.
/// </summary>
public class mZone
{
	private int itemID;
	private string itemName;
	private Dictionary<string, object> multiLingualItemName;
	private string itemDescription;
	private Dictionary<string, object> multiLingualItemDescription;
	private int continentID;
	private int sortOrder;
	private int unlockLevel;
	private bool isCompleted;

	public mZone (Dictionary<string, object> dictionary, int itemID)
	{
		this.itemID = itemID;
		itemName = GenericHelper.GetString (kServer.CW_ITEM_NAME, dictionary);
		multiLingualItemName = GenericHelper.GetDictionary (kServer.CW_ITEM_NAME_MULTI_LINGUAL, dictionary);
		itemDescription = GenericHelper.GetString (kServer.CW_DESCRIPTION, dictionary);
		multiLingualItemDescription = GenericHelper.GetDictionary (kServer.CW_DESCRIPTION_MULTI_LINGUAL, dictionary);
		continentID = GenericHelper.GetInt (kServer.CW_CONTINENT_ID, dictionary);
		sortOrder = GenericHelper.GetInt (kServer.CW_SORT_ORDER, dictionary);
		unlockLevel = GenericHelper.GetInt (kServer.CW_UNLOCK_LEVEL, dictionary);
		// Completion is not read from the dictionary, so every zone starts incomplete until
		// UpdateIsZoneCompleted is called.
		isCompleted = false;
	}

	public int ItemID { get { return itemID; } }
	public string ItemName { get { return itemName; } }
	public Dictionary<string, object> MultiLingualItemName { get { return multiLingualItemName; } }
	public string ItemDescription { get { return itemDescription; } }
	public Dictionary<string, object> MultiLingualItemDescription { get { return multiLingualItemDescription; } }
	public int ContinentID { get { return continentID; } }
	public int SortOrder { get { return sortOrder; } }
	public int UnlockLevel { get { return unlockLevel; } }
	public bool IsCompleted { get { return isCompleted; } }

	/// <summary>
	/// Overwrites the flag with the given value, so passing false clears an earlier completion.
	/// </summary>
	public void UpdateIsZoneCompleted (bool isZoneCompleted)
	{
		isCompleted = isZoneCompleted;
	}
}
