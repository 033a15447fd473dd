using System.Collections.Generic;

/// <summary>
/// A hub of a zone as the catalog defines it: its place in the zone (a parent hub of -1 is a
/// top-level hub) and the rewards for completing all its quests. Only the completion flag changes
/// afterwards.
/// </summary>
public class mHub
{
	private int itemID;
	private string itemName;
	private Dictionary<string, object> multiLingualItemName;
	private int zoneID;
	private int parentHub;
	private int sortOrder;
	private int rewardDiamonds;
	private int rewardItem;
	private int rewardHero;
	private bool isCompleted;

	public mHub (Dictionary<string, object> dictionary, int itemID)
	{
		this.itemID = itemID;
		itemName = GenericHelper.GetString (kServer.CW_ITEM_NAME, dictionary);
		multiLingualItemName = GenericHelper.GetDictionary (kServer.CW_ITEM_NAME_MULTI_LINGUAL, dictionary);
		zoneID = GenericHelper.GetInt (kServer.CW_ZONE_ID, dictionary);
		parentHub = (dictionary != null && dictionary.ContainsKey (kServer.CW_PARENT_HUB)) ? GenericHelper.GetInt (kServer.CW_PARENT_HUB, dictionary) : -1;
		sortOrder = GenericHelper.GetInt (kServer.CW_SORT_ORDER, dictionary);
		rewardDiamonds = GenericHelper.GetInt (kServer.CW_REWARD_DIAMONDS, dictionary);
		rewardItem = GenericHelper.GetInt (kServer.CW_REWARD_ITEM, dictionary);
		rewardHero = GenericHelper.GetInt (kServer.CW_HERO_1, dictionary);
		isCompleted = false;
	}

	public int ItemID { get { return itemID; } }
	public string ItemName { get { return itemName; } }
	public Dictionary<string, object> MultiLingualItemName { get { return multiLingualItemName; } }
	public int ZoneID { get { return zoneID; } }
	public int ParentHub { get { return parentHub; } }
	public int SortOrder { get { return sortOrder; } }
	public int RewardDiamonds { get { return rewardDiamonds; } }
	/// <summary>
	/// Catalog id of the item given on completion; 0 or less for none.
	/// </summary>
	public int RewardItem { get { return rewardItem; } }
	/// <summary>
	/// Catalog id of the hero given on completion; 0 or less for none.
	/// </summary>
	public int RewardHero { get { return rewardHero; } }
	public bool IsCompleted { get { return isCompleted; } }

	public void UpdateIsHubCompleted (bool isHubCompleted)
	{
		isCompleted = isHubCompleted;
	}
}
