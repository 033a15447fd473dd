/*
 * Builds and shows the league championship leaderboard and runs its countdown. Show fills the
 * header from the player's tournament league and starts the shared tournament timer once. Unless
 * told the server call was already sent, it then calls LoadLeagueLeaderBoard. That method turns
 * the list held by cLeaderboard into a ranked list with the local player inserted, fills the
 * pinned player cell, and starts a coroutine that fills the grid row by row. StartTournamentTimer
 * calls Tick once a second until time runs out or the board closes, then switches the header to
 * its ended state. Close stops the row coroutine and clears every field, so a later load finds
 * leaderboardRef null and returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Leaderboard for the league championship
public class cLeagueLeaderboard : Singleton<cLeagueLeaderboard> {

	/// <summary>
	/// UI references for the open board. The field is null while the board is closed, and both
	/// LoadLeagueLeaderBoard and the timer loop test it to stop working.
	/// </summary>
	private rLeaderboard leaderboardRef;
	/// <summary>
	/// Ranked rows for the grid: at most GroupMemberCount - 1 server entries plus the local
	/// player's entry, sorted by honor points with the highest first.
	/// </summary>
	private List<mLeaderboardPlayerData> playerList;
	/// <summary>
	/// Local player's entry built from local data; it feeds the pinned player cell above the grid.
	/// </summary>
	private mLeaderboardPlayerData playerLeagueData;
	/// <summary>
	/// Cell prefab, loaded lazily by CachedLeaderboardCellObject and dropped on Close.
	/// </summary>
	private Object leaderboardCellObject;
	/// <summary>
	/// One-based rank of the local player within playerList, set after sorting.
	/// </summary>
	private int playerPosition;
	/// <summary>
	/// Handle of the running PopulateScrollView, kept so StopLeaderboardCoroutine can end it.
	/// </summary>
	private Coroutine leaderboardCoroutine;

	//Shows the leaderboard
	public void Show(rLeaderboard leaderboardReference, bool isServerCallSent) {
		
		leaderboardRef = leaderboardReference;

		NGUITools.SetActive(leaderboardRef.leagueLeaderboardContainer.gameObject, true);

		// The league is looked up in the game's league table by the player's TournamentLeague key;
		// its category, division and rewards drive the header.
		mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, Singleton<cData>.Instance.PlayerData.TournamentLeague);
		leaderboardRef.championshipTypeLabel.text = league.Name;
		// Category is one-based, so category 1 picks index 0 of the colour table. The text holder
		// texture is indexed the same way, and Division picks from the numeral table by the same
		// rule.
		leaderboardRef.championshipTypeLabel.color = kLeaderboard.LEAGUE_BADGE_COLORS[System.Convert.ToInt32(league.Category) - 1];
		leaderboardRef.championshipEndedLabel.color = kLeaderboard.LEAGUE_BADGE_COLORS[System.Convert.ToInt32(league.Category) - 1];

		// Gem rewards for the first three places.
		leaderboardRef.firstValueLabel.text = league.RewardWinner1.Gems.ToString();
		leaderboardRef.secondValueLabel.text = league.RewardWinner2.Gems.ToString();
		leaderboardRef.thirdValueLabel.text = league.RewardWinner3.Gems.ToString();

		leaderboardRef.tournamentLeagueBadgeImage.mainTexture = Singleton<cCatalog>.Instance.GetImage(league.ImageDic);
		leaderboardRef.tournamentLeagueBadgeTextHolder.mainTexture = Resources.Load(kLeaderboard.LEAGUE_TEXTHOLDERS[league.Category - 1]) as Texture;
		leaderboardRef.tournamentLeagueSubcategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[league.Division - 1];
		// The previous winners button is switched on only when both conditions hold; otherwise its
		// active state is left unchanged.
		if (Singleton<cData>.Instance.PlayerData.IsInPreviousTournament == "5002" && Singleton<cData>.Instance.GameData.Tournament.isTimeRemaining())
			NGUITools.SetActive(leaderboardRef.previousWinnersButton.gameObject, true);
			
		LocalizeAllLabels();

		// this code was done to make sure that the coroutine runs with back
		// to back multiple leaderboard loads
		if (Singleton<cLeaderboard>.Instance.TimerCoroutine == null) {
			Singleton<cLeaderboard>.Instance.TimerCoroutine = StartTournamentTimer();
			StartCoroutine(Singleton<cLeaderboard>.Instance.TimerCoroutine);
		}
		// When true, no list is built here; LoadLeagueLeaderBoard is public and can be called
		// later once the data is in cLeaderboard.
		if (!isServerCallSent)
			LoadLeagueLeaderBoard();
	}

	private void LocalizeAllLabels() {
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENDS_IN", leaderboardRef.endsInLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_PREVIOUS_WINNERS", leaderboardRef.previousWinnersLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_1ST", leaderboardRef.firstLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_2ND", leaderboardRef.secondLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_3RD", leaderboardRef.thirdLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONSHIP_ENDED", leaderboardRef.championshipEndedLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_PUBLISHING_RESULTS", leaderboardRef.publishingResultsLabel);
	}

	//Loads the tournament leaderboard
	public void LoadLeagueLeaderBoard() {
		// A poll can bring the leaderboards while the board is closed.
		if (leaderboardRef == null)
			return;
		// The order matters. Sorting sets playerPosition before the pinned cell shows it, and
		// PopulateScrollView reads the finished playerList.
		LoadAndSortPlayerList(Singleton<cLeaderboard>.Instance.LeagueLeaderboardList);
		UpdatePlayerDataOnLeaderboard();
		leaderboardCoroutine = StartCoroutine(PopulateScrollView());
	}

	//Loads the leaderboard data attributes from the server response
	private void LoadAndSortPlayerList(List<object> players) {
		// A fresh list on every load, so repeated loads never accumulate rows.
		playerList = new List<mLeaderboardPlayerData>();

		List<mLeaderboardPlayerData> leaderboardData = new List<mLeaderboardPlayerData>();
		for (int i = 0; i < players.Count; i++) {
			Dictionary<string, object> playerData = players[i] as Dictionary<string, object>;

			mLeaderboardPlayerData leaderDataObject = new mLeaderboardPlayerData(playerData);
			// Server rows carrying the local player's name are skipped; the player is added from
			// local data further down, so they appear once.
			if (leaderDataObject.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName))
				continue;
			leaderboardData.Add(leaderDataObject);
		}
		int startPointer = 0;
		// Keeps only the last GroupMemberCount - 1 server rows, leaving room for the player.
		// Example: GroupMemberCount 10 and 12 rows give startPointer 12 - 9 = 3, so indices 3 to
		// 11 (9 rows) are kept, and the player makes 10.
		if (leaderboardData.Count > Singleton<cData>.Instance.GameData.Tournament.GroupMemberCount - 1)
			startPointer = leaderboardData.Count - (Singleton<cData>.Instance.GameData.Tournament.GroupMemberCount - 1);
		for (int j = startPointer; j < leaderboardData.Count; j++) {
			mLeaderboardPlayerData leaderDataObject = leaderboardData[j];
			playerList.Add(leaderDataObject);
		}

		// Local values are packed into the dictionary form that the mLeaderboardPlayerData
		// constructor reads from server entries, so the player's row is parsed the same way.
		Dictionary<string, object> playerLeagueLocalData = new Dictionary<string, object>();
		playerLeagueLocalData.Add("i28", Singleton<cData>.Instance.PlayerData.Level);
		playerLeagueLocalData.Add("i3245", Singleton<cData>.Instance.PlayerData.HonourPts);
		playerLeagueLocalData.Add("i3464", Singleton<cData>.Instance.PlayerData.LeagueStars);
		playerLeagueLocalData.Add("i31", Singleton<cData>.Instance.PlayerData.PlayerName);
		playerLeagueLocalData.Add("i3457", Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
		playerLeagueLocalData.Add("i3462", Singleton<cData>.Instance.PlayerData.TournamentLeague);
		playerLeagueLocalData.Add("i3463", Singleton<cData>.Instance.PlayerData.TournamentGroup);
		string allianceName = string.Empty;
		// A null alliance name is stored as an empty string.
		if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName != null)
			allianceName = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
		playerLeagueLocalData.Add("i452", allianceName);

		playerLeagueData = new mLeaderboardPlayerData(playerLeagueLocalData);
		playerList.Add(playerLeagueData);

		// The sort is descending. List.Sort is not stable, so players with equal points may come
		// in any order.
		SortPlayerListOnHonorpoints();
		// Rank is found by name. Other rows with that name were dropped, so only the local entry
		// matches; at index 0 it gives position 1.
		for (int i = 0; i < playerList.Count; i++) {
			mLeaderboardPlayerData playerData = playerList[i];
			if (playerData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				playerPosition = i + 1;
			}
		}
	}

	//Updates the player's data in the leaderboard
	private void UpdatePlayerDataOnLeaderboard() {
		// playerLeagueData is null only before the first load or after Close.
		if (playerLeagueData != null) {
			rLeagueLeaderboardCell playerCell = leaderboardRef.leagueLeaderboardPlayerCell.GetComponent<rLeagueLeaderboardCell>();

			NGUITools.SetActive(playerCell.serialNumberLabel.gameObject, true);
			NGUITools.SetActive(playerCell.playerNameLabel.gameObject, true);
			NGUITools.SetActive(playerCell.honorIcon.gameObject, true);
			
			playerCell.playerNameLabel.text = playerLeagueData.PlayerName;
			// An alliance name equal to the localized no-alliance text counts as having no
			// alliance; the sigil and alliance line are then hidden.
			if (playerLeagueData.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE")) {
				NGUITools.SetActive(playerCell.sigilIconHolder.gameObject, true);
				NGUITools.SetActive(playerCell.allianceNameLabel.gameObject, true);
				playerCell.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(playerLeagueData.SigilID);
				playerCell.allianceNameLabel.text = playerLeagueData.AllianceName;
			} else {
				NGUITools.SetActive(playerCell.sigilIconHolder.gameObject, false);
				NGUITools.SetActive(playerCell.allianceNameLabel.gameObject, false);

				Vector3 playerNameLabelLocalPosition = playerCell.playerNameLabel.transform.localPosition;
				// With no alliance line, the pinned cell's name label is moved to a fixed y of
				// -2.26; x and z are kept.
				playerCell.playerNameLabel.transform.localPosition = new Vector3(playerNameLabelLocalPosition.x, -2.26f, playerNameLabelLocalPosition.z);
			}
			playerCell.honorpointsLabel.text = playerLeagueData.Honorpoints.ToString();
			// Rank is shown with a trailing period, for example "3.".
			playerCell.serialNumberLabel.text = playerPosition.ToString() + ".";
		}
	}

	//Populates the scrollview gridview
	private IEnumerator PopulateScrollView() {
		// Child list captured once; every index below refers to this snapshot.
		List<Transform> gridViewChildrenList = leaderboardRef.leagueLeaderboardGridView.GetChildList();
		// Surplus cells are destroyed from the end down to playerList.Count. Example: 12 children
		// and 10 players destroy indices 11 and 10, and indices 0 to 9 are reused.
		for (int j = gridViewChildrenList.Count - 1; j >= playerList.Count; j--) {
			if (gridViewChildrenList[j] != null) {
				NGUITools.Destroy(gridViewChildrenList[j].gameObject);
			}
		}
		int i = 0;
		while (i < playerList.Count) {
			// The first six rows are built in the same frame, with the scroll position reset after
			// each. From the seventh row on, the coroutine waits one frame per row.
			if (i < 6) {
				leaderboardRef.leagueLeaderboardGridView.GetComponentInParent<UIScrollView>().ResetPosition();
			} else
				yield return null;
			rLeagueLeaderboardCell leagueLeaderboardCellRef = null;
			// Existing grid children are reused by index; new cells are only instantiated past the
			// end of that list.
			if (i < gridViewChildrenList.Count && gridViewChildrenList[i] != null) {
				leagueLeaderboardCellRef = gridViewChildrenList[i].gameObject.GetComponent<rLeagueLeaderboardCell>();
			} else {
				// A new cell is instantiated from the cached prefab under the grid with its local
				// position and scale reset; odd indices start with the dark overlay for striping.
				GameObject leaderboardCell = Instantiate(CachedLeaderboardCellObject()) as GameObject;
				leaderboardCell.transform.parent = leaderboardRef.leagueLeaderboardGridView.gameObject.transform;
				leaderboardCell.transform.localPosition = Vector3.zero;
				leaderboardCell.transform.localScale = Vector3.one;
				leagueLeaderboardCellRef = leaderboardCell.GetComponent<rLeagueLeaderboardCell>();
				if (i % 2 != 0)
					NGUITools.SetActive(leagueLeaderboardCellRef.darkOverlay.gameObject, true);
			}
			mLeaderboardPlayerData leaderboardPlayerData = playerList[i];
			leagueLeaderboardCellRef.playerNameLabel.text = leaderboardPlayerData.PlayerName;
			if (leaderboardPlayerData.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE")) {
				NGUITools.SetActive(leagueLeaderboardCellRef.sigilIconHolder.gameObject, true);
				NGUITools.SetActive(leagueLeaderboardCellRef.allianceNameLabel.gameObject, true);
				// Restores the prefab's name position, because a reused cell may have been moved
				// to y = 0 by the no-alliance branch on an earlier load.
				leagueLeaderboardCellRef.playerNameLabel.transform.localPosition = (CachedLeaderboardCellObject() as GameObject).GetComponent<rLeagueLeaderboardCell>().playerNameLabel.transform.localPosition;
				leagueLeaderboardCellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(leaderboardPlayerData.SigilID);
				leagueLeaderboardCellRef.allianceNameLabel.text = leaderboardPlayerData.AllianceName;
			} else {
				NGUITools.SetActive(leagueLeaderboardCellRef.sigilIconHolder.gameObject, false);
				NGUITools.SetActive(leagueLeaderboardCellRef.allianceNameLabel.gameObject, false);
				
				Vector3 playerNameLabelLocalPosition = leagueLeaderboardCellRef.playerNameLabel.transform.localPosition;
				// Without an alliance line, the name label is moved to y = 0 so it sits alone
				// in the row.
				leagueLeaderboardCellRef.playerNameLabel.transform.localPosition = new Vector3(playerNameLabelLocalPosition.x, 0f, playerNameLabelLocalPosition.z);
			}
			leagueLeaderboardCellRef.honorpointsLabel.text = leaderboardPlayerData.Honorpoints.ToString();
			leagueLeaderboardCellRef.serialNumberLabel.text = (i + 1).ToString() + ".";
			// Localizes the scout button label on every row, reused or new.
			Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", leagueLeaderboardCellRef.scoutButtonLabel);

			leagueLeaderboardCellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(leaderboardPlayerData.SigilID);

			// The local player's row gets the highlight background, no overlay and no scout
			// button. Other rows show the overlay on odd indices (1, 3, 5...) and a scout button.
			// Both branches set all three flags, because reused cells keep whatever the last load
			// left.
			if (leaderboardPlayerData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
				NGUITools.SetActive(leagueLeaderboardCellRef.darkOverlay.gameObject, false);
				NGUITools.SetActive(leagueLeaderboardCellRef.playerRowBackground.gameObject, true);
				NGUITools.SetActive(leagueLeaderboardCellRef.scoutButton.gameObject, false);
			} else {
				NGUITools.SetActive(leagueLeaderboardCellRef.darkOverlay.gameObject, i % 2 != 0);
				NGUITools.SetActive(leagueLeaderboardCellRef.playerRowBackground.gameObject, false);
				NGUITools.SetActive(leagueLeaderboardCellRef.scoutButton.gameObject, true);
			}
			// Asks the grid to lay out its children again after each row is added.
			leaderboardRef.leagueLeaderboardGridView.repositionNow = true;
			i++;
		}
	}

	//Sorts the player list on the basis of honor points
	private void SortPlayerListOnHonorpoints() {
		// Comparing b to a gives descending order: 500 points sorts before 300.
		playerList.Sort((a, b) => {
			int output = b.Honorpoints.CompareTo(a.Honorpoints);
			return output;
		});
	}

	//Starts the tournament timer
	public IEnumerator StartTournamentTimer() {
		// Checked once a second; the loop ends when tournament time runs out or when Close sets
		// leaderboardRef to null.
		while (Singleton<cData>.Instance.GameData.Tournament.isTimeRemaining() && leaderboardRef != null) {
			Tick();
			yield return new WaitForSeconds(1);
		}
		// The ended state is applied only if the board is still open and TimeToNextTournament has
		// reached zero. It also closes the previous winners panel if it is showing and marks
		// results as publishing.
		if (Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament <= 0 && leaderboardRef != null) {
			NGUITools.SetActive(leaderboardRef.endsInLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.timeRemainingLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.championshipEndedLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.publishingResultsLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.previousWinnersButton.gameObject, false);
			if (Singleton<cLeaderboard>.Instance.ArePreviousWinnersShowing)
				Singleton<cChampionshipWinnersPanel>.Instance.Close();
			Singleton<cLeaderboard>.Instance.IsPublishingResults = true;
		}
	}

	//Update the time remaining each second
	public void Tick() {
		// Shows the remaining time, then decrements the shared counter in game data, so that
		// counter is the clock itself. A value of 5 shows "05s" and becomes 4.
		if (Singleton<cData>.Instance.GameData.Tournament.TournamentRemainingTime > 0) {
			NGUITools.SetActive(leaderboardRef.endsInLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.timeRemainingLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.championshipEndedLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.publishingResultsLabel.gameObject, false);
			DisplayTime(Singleton<cData>.Instance.GameData.Tournament.TournamentRemainingTime);
			Singleton<cData>.Instance.GameData.Tournament.TournamentRemainingTime--;
		} else {
			NGUITools.SetActive(leaderboardRef.endsInLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.timeRemainingLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.championshipEndedLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.publishingResultsLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.previousWinnersButton.gameObject, false);
			Singleton<cLeaderboard>.Instance.IsPublishingResults = true;
		}
	}

	//Displays the time in days:hours:minutes:seconds format
	private void DisplayTime(int timeToNextTournament) {
		// Splits the seconds into units; each smaller unit is taken from the remainder of the
		// larger ones.
		int numDays = timeToNextTournament / kTimeConstants.SECS_IN_A_DAY;
		int numHours = (timeToNextTournament % kTimeConstants.SECS_IN_A_DAY) / kTimeConstants.SEC_IN_AN_HOUR;
		int numMins = ((timeToNextTournament % kTimeConstants.SECS_IN_A_DAY) % kTimeConstants.SEC_IN_AN_HOUR) / kTimeConstants.SECS_IN_A_MINUTE;
		int numSecs = ((timeToNextTournament % kTimeConstants.SECS_IN_A_DAY) % kTimeConstants.SEC_IN_AN_HOUR) % kTimeConstants.SECS_IN_A_MINUTE;
		
		// Leading zero units are dropped and each part is padded to two digits. Example: 0 days, 0
		// hours, 2 minutes and 5 seconds give "02m 05s"; with 1 day and 0 hours all four parts
		// appear, as in "01d 00h 02m 05s".
		if (numDays == 0 && numHours == 0 && numMins == 0) {
			leaderboardRef.timeRemainingLabel.text = string.Format("{0:D2}s", numSecs);
		} else if (numDays == 0 && numHours == 0) {
			leaderboardRef.timeRemainingLabel.text = string.Format("{0:D2}m {1:D2}s",numMins, numSecs);
		} else if (numDays == 0) {
			leaderboardRef.timeRemainingLabel.text = string.Format("{0:D2}h {1:D2}m {2:D2}s", numHours, numMins, numSecs);
		} else {
			leaderboardRef.timeRemainingLabel.text = string.Format("{0:D2}d {1:D2}h {2:D2}m {3:D2}s", numDays, numHours, numMins, numSecs);
		}
	}

	/// <summary>
	/// The prefab is loaded from Resources on first use and then reused until Close clears it.
	/// </summary>
	public Object CachedLeaderboardCellObject() {
		if (leaderboardCellObject == null) {
			leaderboardCellObject = Resources.Load("LeagueLeaderboardCell");
		}
		return leaderboardCellObject;
	}

	//Closes the leaderboard
	public void Close() {
		StopLeaderboardCoroutine();

		// Records the game timer value at the moment the board closes.
		Singleton<cData>.Instance.GameData.Tournament.LastLeaderboardCloseTime = Singleton<cData>.Instance.GameData.GameTimer;

		// With leaderboardRef null, a later LoadLeagueLeaderBoard returns at once and the timer
		// loop exits at its next check.
		leaderboardRef = null;
		playerList = null;
		playerLeagueData = null;
		leaderboardCellObject = null;
		playerPosition = 0;
	}

	//Stops the leaderboard coroutine
	public void StopLeaderboardCoroutine() {
		// Only the row coroutine is stopped here; the tournament timer is not touched.
		if (leaderboardCoroutine != null) {
			StopCoroutine(leaderboardCoroutine);
			leaderboardCoroutine = null;
		}
	}
}
