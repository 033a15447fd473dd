using System.Collections.Generic;

/// <summary>
/// The open hub: its quests (sorted, one per map tile), the quest chosen on the map, whether the
/// map takes taps (the "2D camera" is switched off while a dialog covers it) and the animation
/// states the hub HUD waits on.
/// </summary>
public class cHubMapPanel : Singleton<cHubMapPanel>
{
	private mHub currentHub;
	private List<mQuest> hubQuests = new List<mQuest> ();
	private bool isQuestOpen;
	private bool isChestDropAnimationInProgress;
	private bool isProgressBarAnimationInProgress;
	private bool is2DCameraEventEnabled;

	protected cHubMapPanel ()
	{
	}

	/// <summary>
	/// Opens the hub: the hub HUD comes in over the map and, during its cloud animation, loads the
	/// map (LoadHubMap) and then enables its tiles (ZoomMapAndEnableTiles).
	/// </summary>
	public void Open (mHub hub)
	{
		currentHub = hub;
		LoadHubQuests ();
		isQuestOpen = true;
		isChestDropAnimationInProgress = false;
		isProgressBarAnimationInProgress = false;
		is2DCameraEventEnabled = false;
		Singleton<cHUD>.Instance.DisableHud ();
		Singleton<cHubHUD>.Instance.OpenHUD ();
	}

	public void Close ()
	{
		Singleton<cHubMapPanelView>.Instance.Close ();
		isQuestOpen = false;
		isChestDropAnimationInProgress = false;
		isProgressBarAnimationInProgress = false;
		is2DCameraEventEnabled = false;
		currentHub = null;
		hubQuests = new List<mQuest> ();
	}

	/// <summary>
	/// The hub's quests, ordered by id; the first TOTAL_QUEST_COUNT_PER_HUB get a tile.
	/// </summary>
	private void LoadHubQuests ()
	{
		hubQuests = new List<mQuest> ();
		foreach (KeyValuePair<string, mQuest> pair in Singleton<cData>.Instance.GameData.QuestItems) {
			if (pair.Value.HubID == currentHub.ItemID) {
				hubQuests.Add (pair.Value);
			}
		}
		hubQuests.Sort ((a, b) => a.ItemID.CompareTo (b.ItemID));
		if (hubQuests.Count > kQuests.TOTAL_QUEST_COUNT_PER_HUB) {
			hubQuests.RemoveRange (kQuests.TOTAL_QUEST_COUNT_PER_HUB, hubQuests.Count - kQuests.TOTAL_QUEST_COUNT_PER_HUB);
		}
	}

	public void LoadHubMap ()
	{
		if (currentHub == null) {
			return;
		}
		Singleton<cHubMapPanelView>.Instance.Open (currentHub, hubQuests);
	}

	public void ZoomMapAndEnableTiles ()
	{
		if (currentHub == null) {
			return;
		}
		Singleton<cHubMapPanelView>.Instance.ZoomMapAndEnableTiles ();
		is2DCameraEventEnabled = true;
	}

	/// <summary>
	/// A quest tile was tapped: the lower HUD shows the quest. Taps are ignored while the map is
	/// switched off or a quest attempt is running.
	/// </summary>
	public void QuestTapped (int questIndex)
	{
		if (!isQuestOpen || !is2DCameraEventEnabled || questIndex < 0 || questIndex >= hubQuests.Count) {
			return;
		}
		if (isChestDropAnimationInProgress || isProgressBarAnimationInProgress || Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress) {
			return;
		}
		Singleton<cHubMapPanelView>.Instance.SelectQuestTile (questIndex);
		Singleton<cHubHUD>.Instance.ShowLowerHud (true, hubQuests [questIndex]);
	}

	/// <summary>
	/// The answer of a quest attempt has been applied: the tiles show the new progress.
	/// </summary>
	public void UpdateQuests ()
	{
		Singleton<cHubMapPanelView>.Instance.UpdateQuestTiles (hubQuests);
	}

	public string GetHubID ()
	{
		return currentHub != null ? currentHub.ItemID.ToString () : string.Empty;
	}

	public string GetHubName ()
	{
		if (currentHub == null) {
			return string.Empty;
		}
		return Singleton<cLocale>.Instance.GetLocalizedDynamicString (currentHub.MultiLingualItemName, currentHub.ItemName).ToUpper ();
	}

	/// <summary>
	/// Switches taps on the hub map on or off.
	/// </summary>
	public void Enable2DCameraEventType (bool shouldEnable)
	{
		is2DCameraEventEnabled = shouldEnable;
	}

	/// <summary>
	/// Same, but only while the hub map is open.
	/// </summary>
	public void CheckForHubMapOpenedAndEnable2DCameraEventType (bool shouldEnable)
	{
		if (isQuestOpen) {
			Enable2DCameraEventType (shouldEnable);
		}
	}

	/// <summary>
	/// After an energy potion: the energy effect plays over the map and the HUD shows the new energy.
	/// </summary>
	public void RunRefillEnergyAnimationAndCheckEventType (bool shouldEnable)
	{
		if (!isQuestOpen) {
			return;
		}
		Singleton<cHubMapPanelView>.Instance.ShowEnergyFX ();
		Enable2DCameraEventType (shouldEnable);
		Singleton<cHubHUD>.Instance.UpdateHubHUD ();
	}

	public void DestroyEnergyFX ()
	{
		Singleton<cHubMapPanelView>.Instance.DestroyEnergyFX ();
	}

	public void HideMapAndClouds (bool shouldHide)
	{
		Singleton<cHubMapPanelView>.Instance.HideMap (shouldHide);
	}

	/// <summary>
	/// Ends the gold drop of a quest attempt at once (a tap during the animation skips it).
	/// </summary>
	public void StopGoldDropAnimation (bool shouldSkip)
	{
		if (shouldSkip) {
			Singleton<cHubMapPanelView>.Instance.StopGoldDropAnimation ();
		}
	}

	/// <summary>
	/// The hub completion dialog with the hub's rewards: its gems, the hero and the item the server
	/// gave for completing it.
	/// </summary>
	public void ShowHubCompletionScreen ()
	{
		int gems = currentHub != null ? currentHub.RewardDiamonds : 0;
		Singleton<cHubCompletionView>.Instance.Open (gems, Singleton<cHubServer>.Instance.HubRewardHero, Singleton<cHubServer>.Instance.HubRewardItem);
	}

	public bool IsQuestOpen {
		get { return isQuestOpen; }
	}

	public bool IsChestDropAnimationInProgress {
		get { return isChestDropAnimationInProgress; }
		set { isChestDropAnimationInProgress = value; }
	}

	public bool IsProgressBarAnimationInProgress {
		get { return isProgressBarAnimationInProgress; }
		set { isProgressBarAnimationInProgress = value; }
	}

	public mHub CurrentHub {
		get { return currentHub; }
	}
}
