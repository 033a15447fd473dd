/*
 * Scout button in a top-players cell: scouts the player named in its label.
 */
using UnityEngine;

public class eTopPlayersLeaderBoardCell : MonoBehaviour {
	
	public void ScoutButtonTapped()
	{
		rTopPlayersLeaderboardCell refs = this.gameObject.GetComponent<rTopPlayersLeaderboardCell>();
		Singleton<cLeaderboard>.Instance.ScoutPlayer(refs.playerNameLabel.text);
	}
}
