/*
 * Builds and shows the league stars leaderboard, ranking players by league stars. Show localizes
 * the header and loads at once. Loading turns cLeaderboard's list into player entries, adds the
 * local player from local data, sorts and ranks the list, fills the pinned player cell, then
 * starts a coroutine that fills the grid. Unlike the championship board, it keeps every server
 * entry and shows a league badge for each row. Close stops the row coroutine and clears the
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Leaderboard for the league stars
public class cLeagueStarsLeaderboard : Singleton<cLeagueStarsLeaderboard> {
	
	/// <summary>
	/// UI references for the open board; null while it is closed.
	/// </summary>
	private rLeaderboard leaderboardRef;
	/// <summary>
	/// Every server entry except those with the local player's name, plus the local entry, sorted
	/// by league stars with the most first.
	/// </summary>
	private	List<mLeaderboardPlayerData> playerList;
	private Object leaderboardCellObject;
	private mLeaderboardPlayerData playerLeagueData;
	private int playerPosition;
	private Coroutine leaderboardCoroutine;

	//Shows the leaderboard
	public void Show(rLeaderboard leaderboardReference) {
		leaderboardRef = leaderboardReference;
		LocalizeAllLabels();
		// Always loads right away; there is no option to wait for a server response.
		LoadLeagueStarsLeaderBoard();
	}

	private void LocalizeAllLabels() {
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEAGUE_STARS_TITLE", leaderboardRef.leagueStarsLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEAGUE_STARS_INTRO", leaderboardRef.leagueStarsIntroLabel);
	}

	//Loads the leaderboard
	public void LoadLeagueStarsLeaderBoard() {
		LoadAndSortPlayerList(Singleton<cLeaderboard>.Instance.LeagueStarsLeaderboardList);
		UpdatePlayerDataOnLeaderboard();
		leaderboardCoroutine = StartCoroutine(PopulateScrollView());
	}

	//Loads the leaderboard data attributes from the server response
	private void LoadAndSortPlayerList(List<object> players) {
		playerList = new List<mLeaderboardPlayerData>();
		// Server rows with the local player's name are skipped, so the player appears only once,
		// from local data.
		for (int i = 0; i < players.Count; i++) {
			Dictionary<string, object> playerData = players[i] as Dictionary<string, object>;
			mLeaderboardPlayerData leaderDataObject = new mLeaderboardPlayerData(playerData);
			if (leaderDataObject.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName))
				continue;
			playerList.Add(leaderDataObject);
		}
		// Local values use the same dictionary form as server entries. This one also includes the
		// current league, which the pinned cell's badge reads.
		Dictionary<string, object> playerLeagueLocalData = new Dictionary<string, object>();
		playerLeagueLocalData.Add("i28", Singleton<cData>.Instance.PlayerData.Level);
		playerLeagueLocalData.Add("i3245", Singleton<cData>.Instance.PlayerData.HonourPts);
		playerLeagueLocalData.Add("i3464", Singleton<cData>.Instance.PlayerData.LeagueStars);
		playerLeagueLocalData.Add("i31", Singleton<cData>.Instance.PlayerData.PlayerName);
		playerLeagueLocalData.Add("i3462", Singleton<cData>.Instance.PlayerData.TournamentLeague);
		playerLeagueLocalData.Add("i3461", Singleton<cData>.Instance.PlayerData.CurrentLeague);
		playerLeagueLocalData.Add("i3457", Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
		playerLeagueLocalData.Add("i3463", Singleton<cData>.Instance.PlayerData.TournamentGroup);
		string allianceName = string.Empty;
		if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName != null)
			allianceName = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
		playerLeagueLocalData.Add("i452", allianceName);

		playerLeagueData = new mLeaderboardPlayerData(playerLeagueLocalData);
		playerList.Add(playerLeagueData);

		// Sorting must finish before the rank loop, since the rank is the one-based index of the
		// player's entry.
		SortPlayerListOnLeagueStars();

		for (int i = 0; i < playerList.Count; i++) {
			mLeaderboardPlayerData playerData = playerList[i];
			
			if (playerData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				playerPosition = i + 1;
			}
		}
	}

	//Updates the player's data in the leaderboard
	private void UpdatePlayerDataOnLeaderboard() {
		if (playerLeagueData != null) {
			rLeagueStarsLeaderboardCell playerCell = leaderboardRef.leagueStarsPlayerCell.GetComponent<rLeagueStarsLeaderboardCell>();
			playerCell.playerNameLabel.text = playerLeagueData.PlayerName;
			// With an alliance, the sigil sprite and alliance name are filled in. Without one,
			// both are hidden and the name label drops to a fixed y of -2.26.
			if (playerLeagueData.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE")) {
				playerCell.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(playerLeagueData.SigilID);
				playerCell.allianceNameLabel.text = playerLeagueData.AllianceName;
			} else {
				NGUITools.SetActive(playerCell.sigilIconHolder.gameObject, false);
				NGUITools.SetActive(playerCell.allianceNameLabel.gameObject, false);
				
				Vector3 playerNameLabelLocalPosition = playerCell.playerNameLabel.transform.localPosition;
				playerCell.playerNameLabel.transform.localPosition = new Vector3(playerNameLabelLocalPosition.x, -2.26f, playerNameLabelLocalPosition.z);
			}
			playerCell.leagueStarsLabel.text = playerLeagueData.LeagueStars.ToString();
			playerCell.serialNumberLabel.text = playerPosition.ToString() + ".";

			// The badge comes from the player's CurrentLeague. Category is one-based, so category
			// 1 uses index 0 of the badge table.
			mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, playerLeagueData.CurrentLeague);
			playerCell.leagueBadge.spriteName = kLeaderboard.LEAGUE_BADGES[league.Category - 1];
		}
	}

	//Populates the scrollview gridview
	private IEnumerator PopulateScrollView() {
		List<Transform> gridViewChildrenList = leaderboardRef.leagueStarsLeaderboardGridView.GetChildList();
		// Destroys surplus cells from the end down to playerList.Count; lower indices are reused.
		for (int j = gridViewChildrenList.Count - 1; j >= playerList.Count; j--) {
			if (gridViewChildrenList[j] != null) {
				NGUITools.Destroy(gridViewChildrenList[j].gameObject);
			}
		}
		int i = 0;
		while (i < playerList.Count) {
			// The first six rows are built in one frame with the scroll position reset; each later
			// row waits one frame.
			if (i < 6) {
				leaderboardRef.leagueStarsLeaderboardGridView.GetComponentInParent<UIScrollView>().ResetPosition();
			} else
				yield return null;
			rLeagueStarsLeaderboardCell leagueStarsLeaderboardCellRef = null;
			if (i < gridViewChildrenList.Count && gridViewChildrenList[i] != null) {
				leagueStarsLeaderboardCellRef = gridViewChildrenList[i].gameObject.GetComponent<rLeagueStarsLeaderboardCell>();
			} else {
				GameObject leaderboardCell = Instantiate(CachedLeaderboardCellObject()) as GameObject;
				leaderboardCell.transform.parent = leaderboardRef.leagueStarsLeaderboardGridView.gameObject.transform;
				leaderboardCell.transform.localPosition = Vector3.zero;
				leaderboardCell.transform.localScale = Vector3.one;
				leagueStarsLeaderboardCellRef = leaderboardCell.GetComponent<rLeagueStarsLeaderboardCell>();
				if (i % 2 != 0)
					NGUITools.SetActive(leagueStarsLeaderboardCellRef.darkOverlay.gameObject, true);
			}
			mLeaderboardPlayerData leaderboardPlayerData = playerList[i];
			// Striping is set on every row, new or reused: odd indices get the overlay. The local
			// player's row turns it off again further down.
			NGUITools.SetActive(leagueStarsLeaderboardCellRef.darkOverlay.gameObject, i % 2 != 0);
			leagueStarsLeaderboardCellRef.playerNameLabel.text = leaderboardPlayerData.PlayerName;
			if (leaderboardPlayerData.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE")) {
				leagueStarsLeaderboardCellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(leaderboardPlayerData.SigilID);
				leagueStarsLeaderboardCellRef.allianceNameLabel.text = leaderboardPlayerData.AllianceName;
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.sigilIconHolder.gameObject, true);
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.allianceNameLabel.gameObject, true);
				// Only the y of the prefab's name label is restored, undoing a y = 0 move left on
				// a reused cell; x and z are kept.
				Vector3 prefabNameLabelPosition = (CachedLeaderboardCellObject() as GameObject).GetComponent<rLeagueStarsLeaderboardCell>().playerNameLabel.transform.localPosition;
				Vector3 currentNameLabelPosition = leagueStarsLeaderboardCellRef.playerNameLabel.transform.localPosition;
				leagueStarsLeaderboardCellRef.playerNameLabel.transform.localPosition = new Vector3(currentNameLabelPosition.x, prefabNameLabelPosition.y, currentNameLabelPosition.z);
			} else {
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.sigilIconHolder.gameObject, false);
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.allianceNameLabel.gameObject, false);
				
				Vector3 playerNameLabelLocalPosition = leagueStarsLeaderboardCellRef.playerNameLabel.transform.localPosition;
				leagueStarsLeaderboardCellRef.playerNameLabel.transform.localPosition = new Vector3(playerNameLabelLocalPosition.x, 0f, playerNameLabelLocalPosition.z);
			}
			leagueStarsLeaderboardCellRef.leagueStarsLabel.text = leaderboardPlayerData.LeagueStars.ToString();
			leagueStarsLeaderboardCellRef.serialNumberLabel.text = (i + 1).ToString() + ".";
			Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", leagueStarsLeaderboardCellRef.scoutButtonLabel);

			// Each row shows a badge for that player's current league, indexed by one-based
			// category.
			mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, leaderboardPlayerData.CurrentLeague);
			leagueStarsLeaderboardCellRef.leagueBadge.spriteName = kLeaderboard.LEAGUE_BADGES[league.Category - 1];

			leagueStarsLeaderboardCellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(leaderboardPlayerData.SigilID);

			// The local player's row is highlighted with no scout button; every other row clears
			// the highlight and shows scout.
			if (leaderboardPlayerData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.darkOverlay.gameObject, false);
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.playerRowBackground.gameObject, true);
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.scoutButton.gameObject, false);
			} else {
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.playerRowBackground.gameObject, false);
				NGUITools.SetActive(leagueStarsLeaderboardCellRef.scoutButton.gameObject, true);
			}
			leaderboardRef.leagueStarsLeaderboardGridView.repositionNow = true;
			i++;
		}
	}

	//Sorts the player list on the basis of league stars
	private void SortPlayerListOnLeagueStars() {
		// Comparing b to a sorts descending; ties may end in any order.
		playerList.Sort((a, b) => {
			int output = b.LeagueStars.CompareTo(a.LeagueStars);
			return output;
		});
	}
	
	public Object CachedLeaderboardCellObject() {
		if (leaderboardCellObject == null) {
			leaderboardCellObject = Resources.Load("LeagueStarsLeaderboardCell");
		}
		return leaderboardCellObject;
	}

	//Closes the leaderboard
	public void Close() {
		// Unlike the championship board's Close, no close time is recorded here.
		StopLeaderboardCoroutine();

		leaderboardRef = null;
		playerList = null;
		playerLeagueData = null;
		leaderboardCellObject = null;
		playerPosition = 0;
	}

	//Stops the leaderboard coroutine
	public void StopLeaderboardCoroutine() {
		// Stops only the row coroutine started by LoadLeagueStarsLeaderBoard.
		if (leaderboardCoroutine != null) {
			StopCoroutine(leaderboardCoroutine);
			leaderboardCoroutine = null;
		}
	}
}
