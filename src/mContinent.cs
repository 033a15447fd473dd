/*
 * Continent record built from a dictionary plus a separately passed id. It reads the keys
 * itemName, itemNameMultiLingual, itemType and sortOrder through GenericHelper. Every value is
 * read-only afterwards except completion, which starts false and changes only through
 * UpdateIsContinentCompleted.
 */
using System.Collections.Generic;

public class mContinent
{
	private int itemID;
	private string itemName;
	private Dictionary<string, object> multiLingualItemName;
	private int itemType;
	private int sortOrder;
	private bool isCompleted;

	public mContinent( Dictionary<string, object> dictionary, int itemID)
	{
		// The id comes from the argument, not from the dictionary.
		this.itemID = itemID;
		itemName = GenericHelper.GetString("itemName", dictionary);
		multiLingualItemName = GenericHelper.GetDictionary("itemNameMultiLingual", dictionary);
		itemType = GenericHelper.GetInt("itemType", dictionary);
		sortOrder = GenericHelper.GetInt("sortOrder", dictionary);
		// Completion is never read from the dictionary, so a fresh continent is always incomplete
		// until updated.
		isCompleted = false;
	}

	public int ItemID
	{
		get { return itemID; }
	}

	public string ItemName 
	{
		get{ return itemName; }
	}

	public Dictionary<string, object> MultiLingualItemName
	{
		get { return multiLingualItemName; }
	}

	public int ItemType
	{
		get { return itemType; }
	}

	public int SortOrder
	{
		get { return sortOrder; }
	}

	public bool IsCompleted
	{
		get { return isCompleted; }
	}

	public void UpdateIsContinentCompleted(bool isContinentCompleted){
		isCompleted = isContinentCompleted;
	}
}
