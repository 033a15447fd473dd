/*
 * Scouts the player whose name is shown in this row's rLeagueLeaderboardCell label, through the
 * cLeaderboard singleton.
 */
using UnityEngine;

public class eLeagueLeaderboardCell : MonoBehaviour {

	public void ScoutButtonTapped() {
		rLeagueLeaderboardCell cellRef = gameObject.GetComponent<rLeagueLeaderboardCell>();
		Singleton<cLeaderboard>.Instance.ScoutPlayer(cellRef.playerNameLabel.text);
	}
}
