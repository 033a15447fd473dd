/*
 * Scouts the player whose name is shown in this row's rChampionshipWinnersCell label, through the
 * cLeaderboard singleton.
 */
using UnityEngine;

public class eChampionshipWinnersCell : MonoBehaviour {
	public void ScoutButtonTapped() {
		rChampionshipWinnersCell cellRef = gameObject.GetComponent<rChampionshipWinnersCell>();
		Singleton<cLeaderboard>.Instance.ScoutPlayer(cellRef.playerNameLabel.text);
	}
}
