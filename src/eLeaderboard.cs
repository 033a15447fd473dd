/*
 * Button handlers for the leaderboard screen. Each one forwards a single tap to the matching
 * cLeaderboard method: close, one of four tabs, leagues info, previous winners or go to raids. The
 * component holds no state of its own.
 */
using UnityEngine;

public class eLeaderboard : MonoBehaviour {
	public void CloseButtonTapped() {
		Singleton<cLeaderboard>.Instance.Close();
	}

	public void ChampionshipTabTapped() {
		Singleton<cLeaderboard>.Instance.OpenChampionshipTab();
	}

	public void LeagueStarsTabTapped() {
		Singleton<cLeaderboard>.Instance.OpenLeagueStarsTab();
	}

	public void TopPlayersTabTapped() {
		Singleton<cLeaderboard>.Instance.OpenTopPlayersTab();
	}

	public void TopAlliancesTabTapped() {
		Singleton<cLeaderboard>.Instance.OpenTopAlliancesTab();
	}

	public void LeaguesInfoButtonTapped() {
		Singleton<cLeaderboard>.Instance.ShowLeaguesInfo();
	}

	public void PreviousWinnersButtonTapped() {
		Singleton<cLeaderboard>.Instance.ShowPreviousWinners();
	}

	public void GoToRaidsButtonTapped() {
		Singleton<cLeaderboard>.Instance.GoToRaids();
	}
}
