using System.Collections.Generic;

/// <summary>
/// A goal from the start answer (i331, keyed by goal id): its kind, what it counts (targetItem, and
/// for market goals targetLevel), how many it takes (targetValue), the level it opens at, its reward
/// and the player's progress (i67).
/// </summary>
public class mGoal
{
	private string goalID;
	private string itemName;
	private Dictionary<string, object> multiLingualItemName;
	private string kind;
	private int targetItem;
	private int targetValue;
	private int targetLevel;
	private int unlockLevel;
	private int rewardCoins;
	private int rewardDiamonds;
	private int progress;

	public mGoal (Dictionary<string, object> dictionary, string goalID)
	{
		this.goalID = goalID;
		itemName = GenericHelper.GetString (kServer.CW_ITEM_NAME, dictionary);
		multiLingualItemName = GenericHelper.GetDictionary (kServer.CW_ITEM_NAME_MULTI_LINGUAL, dictionary);
		kind = GenericHelper.GetString (kServer.CW_CATEGORY_CODE, dictionary);
		targetItem = GenericHelper.GetInt (kServer.CW_TARGET_ITEM, dictionary);
		// A goal always takes at least one step.
		targetValue = System.Math.Max (1, GenericHelper.GetInt (kServer.CW_TARGET_VALUE, dictionary));
		targetLevel = GenericHelper.GetInt (kServer.CW_TARGET_LEVEL, dictionary);
		unlockLevel = GenericHelper.GetInt (kServer.CW_UNLOCK_LEVEL, dictionary);
		rewardCoins = GenericHelper.GetInt (kServer.CW_REWARD_COINS, dictionary);
		rewardDiamonds = GenericHelper.GetInt (kServer.CW_REWARD_DIAMONDS, dictionary);
		progress = System.Math.Min (targetValue, GenericHelper.GetInt (kServer.GSI_ITEM_COUNT, dictionary));
	}

	public string GoalID { get { return goalID; } }
	public string ItemName { get { return itemName; } }
	public Dictionary<string, object> MultiLingualItemName { get { return multiLingualItemName; } }
	public string Kind { get { return kind; } }
	public int TargetItem { get { return targetItem; } }
	public int TargetValue { get { return targetValue; } }
	public int TargetLevel { get { return targetLevel; } }
	public int UnlockLevel { get { return unlockLevel; } }
	public int RewardCoins { get { return rewardCoins; } }
	public int RewardDiamonds { get { return rewardDiamonds; } }
	public int Progress { get { return progress; } }
	public bool IsCompleted { get { return progress >= targetValue; } }

	/// <summary>
	/// Progress only goes up, and stops at the target. Returns whether it changed.
	/// </summary>
	public bool SetProgress (int value)
	{
		int newProgress = System.Math.Min (targetValue, value);
		if (newProgress <= progress)
		{
			return false;
		}
		progress = newProgress;
		return true;
	}
}
