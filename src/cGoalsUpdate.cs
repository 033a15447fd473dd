using System.Collections.Generic;

/// <summary>
/// Moves the goals on as the player plays: each method takes one kind of deed and advances the
/// goals of that kind which it counts for.
/// </summary>
public class cGoalsUpdate : Singleton<cGoalsUpdate>
{
	protected cGoalsUpdate()
	{
	}

	/// <summary>
	/// The recovery email has been verified.
	/// </summary>
	public void Update_GOAL_EMAIL()
	{
		foreach (mGoal goal in Goals(kGoals.EMAIL))
		{
			SetProgress(goal, goal.TargetValue);
		}
	}

	/// <summary>
	/// A raid battle was won.
	/// </summary>
	public void Update_GOAL_RAID()
	{
		AddOne(kGoals.RAID);
	}

	/// <summary>
	/// A battle was fought to its end.
	/// </summary>
	public void Update_GOAL_BATLE_MASTER_CARD()
	{
		AddOne(kGoals.BATTLE);
	}

	/// <summary>
	/// A gift was sent back from the gift shop.
	/// </summary>
	public void Update_GOAL_GIFTS_SENDBACK()
	{
		AddOne(kGoals.GIFTS_SENDBACK);
	}

	/// <summary>
	/// The gifts received so far, as a total.
	/// </summary>
	public void Update_GOAL_GIFTS(int totalGiftsReceived)
	{
		foreach (mGoal goal in Goals(kGoals.GIFTS))
		{
			SetProgress(goal, totalGiftsReceived);
		}
	}

	/// <summary>
	/// A market item was bought: goals for that very item (targetItem) count it.
	/// </summary>
	public void Update_GOAL_BUY_MKT(mIsoObjectExt item)
	{
		if (item == null)
		{
			return;
		}
		foreach (mGoal goal in Goals(kGoals.BUY_MKT))
		{
			if (goal.TargetItem == item.ItemID)
			{
				SetProgress(goal, goal.Progress + 1);
			}
		}
	}

	/// <summary>
	/// Goals for items of at least a reputation (targetLevel) count any such item.
	/// </summary>
	public void Update_GOAL_BUY_MKT_BY_RANGE(int itemID, int reputation)
	{
		foreach (mGoal goal in Goals(kGoals.BUY_MKT_BY_RANGE))
		{
			if (reputation >= goal.TargetLevel)
			{
				SetProgress(goal, goal.Progress + 1);
			}
		}
	}

	/// <summary>
	/// Goals for an item type (targetItem) count any item of that type.
	/// </summary>
	public void Update_GOAL_BUY_MKT_BY_TYPE(int itemID, int itemType)
	{
		foreach (mGoal goal in Goals(kGoals.BUY_MKT_BY_TYPE))
		{
			if (goal.TargetItem == itemType)
			{
				SetProgress(goal, goal.Progress + 1);
			}
		}
	}

	/// <summary>
	/// The quests, hubs or zones completed in a zone (the goal's targetItem; 0 for any zone).
	/// </summary>
	public void Update_GOAL_JOB(int zoneID, int completedCount, cGameConstants.GOALS goalType)
	{
		foreach (mGoal goal in Goals(goalType.ToString()))
		{
			if (goal.TargetItem == 0 || goal.TargetItem == zoneID)
			{
				SetProgress(goal, completedCount);
			}
		}
	}

	private List<mGoal> Goals(string kind)
	{
		return Singleton<cGoals>.Instance.GoalsOfKind(kind);
	}

	private void AddOne(string kind)
	{
		foreach (mGoal goal in Goals(kind))
		{
			SetProgress(goal, goal.Progress + 1);
		}
	}

	private void SetProgress(mGoal goal, int value)
	{
		if (goal.SetProgress(value))
		{
			Singleton<cGoals>.Instance.GoalProgressChanged(goal);
		}
	}
}
