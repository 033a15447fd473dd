using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's goals, read from the start answer (i331): the active ones (open at the player's
/// level and not yet reached) are listed in the goals panel, and those the player has not seen yet
/// are counted on the HUD's goals button.
/// </summary>
public class cGoals : Singleton<cGoals>
{
	public int countOfNewGoals;

	private Dictionary<string, object> loadedResponseDict;
	private List<mGoal> goals = new List<mGoal>();
	private List<mGoal> activeGoals = new List<mGoal>();
	private List<string> seenGoalIDs;
	private GameObject goalsPanel;
	private rGoalsPanel goalsPanelRef;
	private Object goalCellObject;

	protected cGoals()
	{
	}

	private void Awake()
	{
		CreateFilteredActiveGoalsListToDisplay();
	}

	/// <summary>
	/// The goals of the current start answer; read again when a new start answer has come.
	/// </summary>
	private void LoadGoals()
	{
		Dictionary<string, object> responseDict = Singleton<cLoading>.Instance.ecResponseDict;
		if (responseDict == loadedResponseDict)
		{
			return;
		}
		loadedResponseDict = responseDict;
		goals = new List<mGoal>();
		Dictionary<string, object> goalsDict = GenericHelper.GetDictionary(kServer.GSI_QUEST_DATA, responseDict);
		if (goalsDict != null)
		{
			foreach (KeyValuePair<string, object> pair in goalsDict)
			{
				goals.Add(new mGoal(pair.Value as Dictionary<string, object>, pair.Key));
			}
		}
		goals.Sort((a, b) => GenericHelper.IntValue(a.GoalID).CompareTo(GenericHelper.IntValue(b.GoalID)));
		seenGoalIDs = new List<string>(PlayerPrefs.GetString(kGoals.PREFS_SEEN_GOALS, string.Empty).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// The active goals are those open at the player's level and not reached yet; the new ones
	/// among them are those the goals panel has not shown.
	/// </summary>
	public void CreateFilteredActiveGoalsListToDisplay()
	{
		LoadGoals();
		if (Singleton<cData>.Instance.PlayerData == null)
		{
			return;
		}
		int level = Singleton<cData>.Instance.PlayerData.Level;
		activeGoals = goals.FindAll(goal => !goal.IsCompleted && goal.UnlockLevel <= level);
		countOfNewGoals = activeGoals.FindAll(goal => !seenGoalIDs.Contains(goal.GoalID)).Count;
	}

	public List<mGoal> GoalsOfKind(string kind)
	{
		LoadGoals();
		return goals.FindAll(goal => goal.Kind == kind && !goal.IsCompleted);
	}

	/// <summary>
	/// After cGoalsUpdate moved a goal on: a reached goal leaves the active list with the goal
	/// sound, and the HUD count and an open panel follow.
	/// </summary>
	public void GoalProgressChanged(mGoal goal)
	{
		if (goal.IsCompleted)
		{
			Singleton<cAudioUtilities>.Instance.PlaySfxGoalComplete();
		}
		CreateFilteredActiveGoalsListToDisplay();
		Singleton<cHUD>.Instance.UpdateGoalsCountNotification();
		if (goalsPanel != null)
		{
			PopulateGoals();
		}
	}

	public void OpenGoalsPanel()
	{
		CreateFilteredActiveGoalsListToDisplay();
		if (goalsPanel == null)
		{
			goalsPanel = Singleton<cViewCache>.Instance.GetView(kGoals.GOALS_PANEL);
			goalsPanel.name = kGoals.GOALS_PANEL;
			Singleton<cViewStack>.Instance.PushView(goalsPanel, Close, ViewScreen.Dialog);
			goalsPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			goalsPanel.transform.localPosition = Vector3.zero;
			goalsPanel.transform.localScale = Vector3.one;
			goalsPanelRef = goalsPanel.GetComponent<rGoalsPanel>();
		}
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOALS", goalsPanelRef.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_GOALS", goalsPanelRef.noGoalsLabel);
		PopulateGoals();

		// What the panel has shown is no longer new.
		foreach (mGoal goal in activeGoals)
		{
			if (!seenGoalIDs.Contains(goal.GoalID))
			{
				seenGoalIDs.Add(goal.GoalID);
			}
		}
		PlayerPrefs.SetString(kGoals.PREFS_SEEN_GOALS, string.Join(",", seenGoalIDs.ToArray()));
		PlayerPrefs.Save();
		countOfNewGoals = 0;
		Singleton<cHUD>.Instance.UpdateGoalsCountNotification();
	}

	private void PopulateGoals()
	{
		NGUITools.SetActive(goalsPanelRef.noGoalsLabel.gameObject, activeGoals.Count == 0);
		Transform grid = goalsPanelRef.gridView.transform;
		for (int i = 0; i < activeGoals.Count; i++)
		{
			rGoalCell cellRef;
			if (i < grid.childCount)
			{
				cellRef = grid.GetChild(i).GetComponent<rGoalCell>();
			}
			else
			{
				GameObject cell = Instantiate(CachedGoalCellObject()) as GameObject;
				cell.transform.parent = grid;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
				cellRef = cell.GetComponent<rGoalCell>();
			}
			NGUITools.SetActive(cellRef.gameObject, true);
			mGoal goal = activeGoals[i];
			cellRef.gameObject.name = "goal" + goal.GoalID;
			cellRef.nameLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(goal.MultiLingualItemName, goal.ItemName);
			cellRef.progressLabel.text = goal.Progress + "/" + goal.TargetValue;
			cellRef.progressBar.fillAmount = (float)goal.Progress / goal.TargetValue;
			cellRef.rewardLabel.text = RewardText(goal);
			NGUITools.SetActive(cellRef.newIcon.gameObject, !seenGoalIDs.Contains(goal.GoalID));
		}
		for (int i = activeGoals.Count; i < grid.childCount; i++)
		{
			NGUITools.SetActive(grid.GetChild(i).gameObject, false);
		}
		goalsPanelRef.gridView.repositionNow = true;
	}

	private string RewardText(mGoal goal)
	{
		List<string> parts = new List<string>();
		if (goal.RewardCoins > 0)
		{
			parts.Add(goal.RewardCoins + " " + Singleton<cLocale>.Instance.GetString("KEY_GOLD"));
		}
		if (goal.RewardDiamonds > 0)
		{
			parts.Add(goal.RewardDiamonds + " " + Singleton<cLocale>.Instance.GetString("KEY_GEMS"));
		}
		return string.Join(", ", parts.ToArray());
	}

	private Object CachedGoalCellObject()
	{
		if (goalCellObject == null)
		{
			goalCellObject = Resources.Load(kGoals.GOAL_CELL);
		}
		return goalCellObject;
	}

	public void Close()
	{
		if (goalsPanel == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(goalsPanel);
		Destroy(goalsPanel);
		goalsPanel = null;
		goalsPanelRef = null;
	}
}
