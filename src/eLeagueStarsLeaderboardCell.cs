/*
 * Scout button in a league stars cell: scouts the player named in its label.
 */
using UnityEngine;

public class eLeagueStarsLeaderboardCell : MonoBehaviour {
	
	public void ScoutButtonTapped()
	{
		rLeagueStarsLeaderboardCell refs = this.gameObject.GetComponent<rLeagueStarsLeaderboardCell>();
		Singleton<cLeaderboard>.Instance.ScoutPlayer(refs.playerNameLabel.text);
	}
}
