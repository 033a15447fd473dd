using System.Collections.Generic;

/// <summary>
/// A quest (job) of a hub as the catalog defines it: what it asks of the player and what it gives.
/// The player's progress, attempts made towards the next completion and completions so far, comes
/// from the server with UpdateQuestData.
/// </summary>
public class mQuest
{
	private int itemID;
	private string itemName;
	private Dictionary<string, object> multiLingualItemName;
	private int hubID;
	private int unlockLevel;
	private int requiredEnergy;
	private int requiredArmySize;
	private int requiredAttack;
	private int requiredDefense;
	private int attemptCount1;
	private int experience;
	private int gold;
	private int userAttempts;
	private int completionCount;

	public mQuest (Dictionary<string, object> dictionary, int itemID)
	{
		this.itemID = itemID;
		itemName = GenericHelper.GetString (kServer.CW_ITEM_NAME, dictionary);
		multiLingualItemName = GenericHelper.GetDictionary (kServer.CW_ITEM_NAME_MULTI_LINGUAL, dictionary);
		hubID = GenericHelper.GetInt (kServer.CW_HUB_ID, dictionary);
		unlockLevel = GenericHelper.GetInt (kServer.CW_UNLOCK_LEVEL, dictionary);
		requiredEnergy = GenericHelper.GetInt (kServer.CW_REQ_ENERGY, dictionary);
		requiredArmySize = GenericHelper.GetInt (kServer.CW_REQ_MOB_SIZE, dictionary);
		requiredAttack = GenericHelper.GetInt (kServer.CW_REQUIRED_ATTACK, dictionary);
		requiredDefense = GenericHelper.GetInt (kServer.CW_REQUIRED_DEFENSE, dictionary);
		attemptCount1 = GenericHelper.GetInt (kServer.CW_ATTEMPT_COUNT_1, dictionary);
		experience = GenericHelper.GetInt (kServer.CW_EXPERIENCE, dictionary);
		gold = GenericHelper.GetInt (kServer.CW_COINS, dictionary);
		userAttempts = 0;
		completionCount = 0;
	}

	public int ItemID { get { return itemID; } }
	public string ItemName { get { return itemName; } }
	public Dictionary<string, object> MultiLingualItemName { get { return multiLingualItemName; } }
	public int HubID { get { return hubID; } }
	public int UnlockLevel { get { return unlockLevel; } }
	public int RequiredEnergy { get { return requiredEnergy; } }
	public int RequiredArmySize { get { return requiredArmySize; } }
	public int RequiredAttack { get { return requiredAttack; } }
	public int RequiredDefense { get { return requiredDefense; } }
	/// <summary>
	/// Attempts one completion takes.
	/// </summary>
	public int AttemptCount1 { get { return attemptCount1; } }
	public int Experience { get { return experience; } }
	public int Gold { get { return gold; } }
	/// <summary>
	/// Attempts made towards the next completion; back to 0 when the quest is completed.
	/// </summary>
	public int UserAttempts { get { return userAttempts; } }
	public int CompletionCount { get { return completionCount; } }

	/// <summary>
	/// The player's progress on this quest (i3137 attempts, i3138 completions); a key the server
	/// leaves out keeps its value.
	/// </summary>
	public void UpdateQuestData (Dictionary<string, object> questData)
	{
		if (questData == null)
		{
			return;
		}
		if (questData.ContainsKey (kServer.GSI_JOB_ATTEMPT_COUNT))
		{
			userAttempts = GenericHelper.GetInt (kServer.GSI_JOB_ATTEMPT_COUNT, questData);
		}
		if (questData.ContainsKey (kServer.GSI_COMPLETED_JOB_COUNT))
		{
			completionCount = GenericHelper.GetInt (kServer.GSI_COMPLETED_JOB_COUNT, questData);
		}
	}
}
