/*
 * Builds the top-players tab of the leaderboard. It takes the entries from cLeaderboard and drops
 * any entry with the local player's name, then adds one entry built from the local cData player.
 * It sorts the list by honor points, highest first, and records the local player's 1-based rank.
 * It fills the pinned player cell, then starts a coroutine that fills the grid by reusing existing
 * row objects or cloning a prefab. Show must run first because every later step reads the stored
 * screen reference. Close stops the coroutine and clears all state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class cTopPlayersLeaderboard : Singleton<cTopPlayersLeaderboard> {

	/// <summary>
	/// Screen references stored by Show. Every other method reads widgets through it, so Show must
	/// have run before them. Close sets it back to null.
	/// </summary>
	private rLeaderboard leaderboardRef;
	private List<mLeaderboardPlayerData> playerList;
	private UnityEngine.Object leaderboardCellObject;
	/// <summary>
	/// The local player's entry, built from cData rather than from the list passed in, and also
	/// stored in playerList.
	/// </summary>
	private mLeaderboardPlayerData playerLeagueData;
	/// <summary>
	/// 1-based rank of the local player after sorting; third place gives 3. Close resets it to 0.
	/// </summary>
	private int playerPosition;
	/// <summary>
	/// Handle of the running PopulateScrollView, kept so that StopLeaderboardCoroutine can end it.
	/// </summary>
	private Coroutine leaderboardCoroutine;

	#region Show
	/// <summary>
	/// Stores the reference before localizing and loading, because both later steps read widgets
	/// through it.
	/// </summary>
	public void Show(rLeaderboard leaderboardReference) {
		this.leaderboardRef	= leaderboardReference;

		LocalizeAllLabels();

		LoadTopPlayersLeaderBoard();
	}
	#endregion

	#region Labels
	void LocalizeAllLabels() {
		Singleton<cLocale>.Instance.SetLabelString("KEY_TOP_PLAYERS", leaderboardRef.topPlayersTitleLabel);
	}

	/// <summary>
	/// Orders by Honorpoints, highest first, by comparing b to a: 120, 300, 50 becomes 300, 120,
	/// 50. List.Sort is not stable, so players with equal points may appear in any order.
	/// </summary>
	void SortPlayerListOnLeagueStars() {
		playerList.Sort(delegate (mLeaderboardPlayerData a, mLeaderboardPlayerData b) {
			int comparer = b.Honorpoints.CompareTo(a.Honorpoints);
			return comparer;
		});
	}
	#endregion

	#region Load and Populate Player List
	/// <summary>
	/// The order matters: the sorted list and playerPosition must exist before the pinned cell and
	/// the grid are filled.
	/// </summary>
	public void LoadTopPlayersLeaderBoard() {
		LoadAndSortPlayerList(Singleton<cLeaderboard>.Instance.TopPlayersLeaderboardList);

		UpdatePlayerDataOnLeaderboard();

		leaderboardCoroutine = StartCoroutine(PopulateScrollView());
	}

	private void UpdatePlayerDataOnLeaderboard() {
		if (playerLeagueData != null) {
			rTopPlayersLeaderboardCell playerCellRef = leaderboardRef.topPlayersLeaderboardPlayerCell.GetComponent<rTopPlayersLeaderboardCell>();
			playerCellRef.playerNameLabel.text = playerLeagueData.PlayerName;

			// An alliance name equal to the localized no-alliance text means the player has none.
			// mLeaderboardPlayerData puts that text in place of an empty alliance key.
			if (playerLeagueData.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE")) {
				playerCellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(playerLeagueData.SigilID);
				playerCellRef.allianceNameLabel.text = playerLeagueData.AllianceName;
			} else {
				NGUITools.SetActive(playerCellRef.sigilIconHolder.gameObject, false);
				NGUITools.SetActive(playerCellRef.allianceNameLabel.gameObject, false);

				Vector3 playerNameLabelLocalPosition = playerCellRef.playerNameLabel.transform.localPosition;
				playerCellRef.playerNameLabel.transform.localPosition = new Vector3(playerNameLabelLocalPosition.x, -2.26f, playerNameLabelLocalPosition.z);
			}

			playerCellRef.honorpointsLabel.text = playerLeagueData.Honorpoints.ToString();
			playerCellRef.serialNumberLabel.text = playerPosition.ToString() + ".";

			mLeague leagueData = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, playerLeagueData.CurrentLeague);

			// Category and Division are 1-based, so Category 1 picks index 0 and Division 3 picks
			// ROMAN_NUMERALS[2].
			playerCellRef.leagueBadge.spriteName = kLeaderboard.LEAGUE_BADGES[leagueData.Category - 1];
			playerCellRef.leagueBadgeTextHolder.spriteName = kLeaderboard.LEAGUE_TEXTHOLDERS[leagueData.Category - 1];
			playerCellRef.leagueSubCategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[leagueData.Division - 1];
		}
	}

	private void LoadAndSortPlayerList(List<object> players) {
		// The list is rebuilt on every load, so results from an earlier load never carry over.
		playerList = new List<mLeaderboardPlayerData>();
		for (int i = 0; i < players.Count; i++) {
			Dictionary<string, object> playerData = players[i] as Dictionary<string, object>;
			mLeaderboardPlayerData playerInfo = new mLeaderboardPlayerData(playerData);
			// Skips any entry with the local player's name, so the player is not listed twice once
			// the local entry is added below.
			if (playerInfo.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				continue;
			}

			playerList.Add(playerInfo);
		}

		// Builds the local entry with the same keys that mLeaderboardPlayerData reads for level,
		// honor points, stars, name, sigil, leagues, group and alliance.
		Dictionary<string, object> localPlayerData = new Dictionary<string, object>();
		localPlayerData.Add("i28", Singleton<cData>.Instance.PlayerData.Level);
		localPlayerData.Add("i3245", Singleton<cData>.Instance.PlayerData.HonourPts);
		localPlayerData.Add("i3464", Singleton<cData>.Instance.PlayerData.LeagueStars);
		localPlayerData.Add("i31", Singleton<cData>.Instance.PlayerData.PlayerName);
		localPlayerData.Add("i3457", Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
		localPlayerData.Add("i3462", Singleton<cData>.Instance.PlayerData.TournamentLeague);
		localPlayerData.Add("i3461", Singleton<cData>.Instance.PlayerData.CurrentLeague);
		localPlayerData.Add("i3463", Singleton<cData>.Instance.PlayerData.TournamentGroup);

		string allianceName = string.Empty;
		// A null alliance name becomes empty, which the mLeaderboardPlayerData constructor turns
		// into the localized no-alliance text.
		if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName != null) {
			allianceName = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
		}

		localPlayerData.Add("i452", allianceName);

		playerLeagueData = new mLeaderboardPlayerData(localPlayerData);

		playerList.Add(playerLeagueData);

		SortPlayerListOnLeagueStars();

		// Only the local entry can match here, because same-name entries were skipped. If it sits
		// at index 2, playerPosition becomes 3.
		for (int i = 0; i < playerList.Count; i++) {
			mLeaderboardPlayerData data = playerList[i];
			if (data.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				playerPosition = i + 1;
			}
		}
	}

	private IEnumerator PopulateScrollView() {
		List<Transform> gridViewChildrenList = leaderboardRef.topPlayersLeaderboardGridView.GetChildList();
		// Removes surplus rows from the end: with 10 children and 7 players, indices 9 down to 7
		// are destroyed.
		for (int j = gridViewChildrenList.Count - 1; j >= playerList.Count; j--) {
			if (gridViewChildrenList[j] != null) {
				NGUITools.Destroy(gridViewChildrenList[j].gameObject);
			}
		}

		for (int i = 0; i < playerList.Count; i++) {
			// Rows 0 to 5 are built in the first frame, and the scroll view is reset for each of
			// them. From row 6 on, each row waits one frame, so 10 players finish on the fifth
			// frame.
			if (i >= 6) {
				yield return null;
			} else {
				leaderboardRef.topPlayersLeaderboardGridView.GetComponentInParent<UIScrollView>().ResetPosition();
			}

			rTopPlayersLeaderboardCell topPlayerLeaderboardCellRef = null;
			// Reused cells have their alliance row and local-player styling reset below; only new
			// cells get the odd-row overlay here.
			if (gridViewChildrenList.Count > i && gridViewChildrenList[i] != null) {
				topPlayerLeaderboardCellRef = gridViewChildrenList[i].gameObject.GetComponent<rTopPlayersLeaderboardCell>();
			} else {
				// A new cell is cloned from the cached prefab, parented to the grid, and given
				// zero position and unit scale.
				GameObject leaderboardCell = UnityEngine.Object.Instantiate(CachedLeaderboardCellObject()) as GameObject;
				leaderboardCell.transform.parent = leaderboardRef.topPlayersLeaderboardGridView.gameObject.transform;
				leaderboardCell.transform.localPosition = Vector3.zero;
				leaderboardCell.transform.localScale = Vector3.one;

				topPlayerLeaderboardCellRef = leaderboardCell.GetComponent<rTopPlayersLeaderboardCell>();

				if (i % 2 != 0) {
					NGUITools.SetActive(topPlayerLeaderboardCellRef.darkOverlay.gameObject, true);
				}
			}

			mLeaderboardPlayerData leaderboardPlayerData = playerList[i];

			topPlayerLeaderboardCellRef.playerNameLabel.text = leaderboardPlayerData.PlayerName;

			if (leaderboardPlayerData.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE")) {
				topPlayerLeaderboardCellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(leaderboardPlayerData.SigilID);
				topPlayerLeaderboardCellRef.allianceNameLabel.text = leaderboardPlayerData.AllianceName;
				NGUITools.SetActive(topPlayerLeaderboardCellRef.sigilIconHolder.gameObject, true);
				NGUITools.SetActive(topPlayerLeaderboardCellRef.allianceNameLabel.gameObject, true);
				// Restores the name label to the prefab's position, undoing the shift that a
				// reused cell may carry from an earlier no-alliance row.
				topPlayerLeaderboardCellRef.playerNameLabel.transform.localPosition = (CachedLeaderboardCellObject() as GameObject).GetComponent<rTopPlayersLeaderboardCell>().playerNameLabel.transform.localPosition;
			} else {
				NGUITools.SetActive(topPlayerLeaderboardCellRef.sigilIconHolder.gameObject, false);
				NGUITools.SetActive(topPlayerLeaderboardCellRef.allianceNameLabel.gameObject, false);

				Vector3 playerNameLabelLocalPosition = topPlayerLeaderboardCellRef.playerNameLabel.transform.localPosition;
				// With the alliance row hidden, moves the name label to y 0 and keeps its x and z.
				topPlayerLeaderboardCellRef.playerNameLabel.transform.localPosition = new Vector3(playerNameLabelLocalPosition.x, 0f, playerNameLabelLocalPosition.z);
			}

			topPlayerLeaderboardCellRef.allianceNameLabel.text = leaderboardPlayerData.AllianceName;
			topPlayerLeaderboardCellRef.honorpointsLabel.text = leaderboardPlayerData.Honorpoints.ToString();
			topPlayerLeaderboardCellRef.serialNumberLabel.text = (i + 1).ToString() + ".";

			mLeague leagueData = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, leaderboardPlayerData.CurrentLeague);

			topPlayerLeaderboardCellRef.leagueBadge.spriteName = kLeaderboard.LEAGUE_BADGES[leagueData.Category - 1];
			topPlayerLeaderboardCellRef.leagueBadgeTextHolder.spriteName = kLeaderboard.LEAGUE_TEXTHOLDERS[leagueData.Category - 1];
			topPlayerLeaderboardCellRef.leagueSubCategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[leagueData.Division - 1];

			Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", topPlayerLeaderboardCellRef.scoutButtonLabel);

			// The local player's row drops the overlay, shows the highlight background and hides
			// the scout button. Other rows get the overlay on odd indexes, which are the 2nd, 4th
			// and so on.
			if (leaderboardPlayerData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				NGUITools.SetActive(topPlayerLeaderboardCellRef.darkOverlay.gameObject, false);
				NGUITools.SetActive(topPlayerLeaderboardCellRef.playerRowBackground.gameObject, true);
				NGUITools.SetActive(topPlayerLeaderboardCellRef.scoutButton.gameObject, false);
			} else {
				NGUITools.SetActive(topPlayerLeaderboardCellRef.darkOverlay.gameObject, i % 2 != 0);
				NGUITools.SetActive(topPlayerLeaderboardCellRef.playerRowBackground.gameObject, false);
				NGUITools.SetActive(topPlayerLeaderboardCellRef.scoutButton.gameObject, true);
			}
			// Asks the UIGrid to lay out its children again after this row has changed.
			leaderboardRef.topPlayersLeaderboardGridView.repositionNow = true;
		}
	}

	/// <summary>
	/// Loads the cell prefab from Resources on first use and returns the same object afterwards.
	/// Close clears it, so the next open loads it again.
	/// </summary>
	public UnityEngine.Object CachedLeaderboardCellObject() {
		if (leaderboardCellObject == null) {
			leaderboardCellObject = Resources.Load("TopPlayersLeaderboardCell");
		}
		return leaderboardCellObject;
	}
	#endregion

	#region Close
	public void Close() {
		// Stops the fill coroutine before clearing fields; otherwise a running coroutine would
		// read the nulled leaderboardRef and playerList.
		StopLeaderboardCoroutine();

		leaderboardRef = null;
		playerList = null;
		playerLeagueData = null;
		leaderboardCellObject = null;
		playerPosition = 0;
	}

	public void StopLeaderboardCoroutine() {
		// A second call does nothing, because the handle is cleared after stopping.
		if (leaderboardCoroutine != null) {
			StopCoroutine(leaderboardCoroutine);
			leaderboardCoroutine = null;
		}
	}
	#endregion
}
