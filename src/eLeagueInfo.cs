/*
 * When the info button is tapped, passes this object's rLeagueInfo to cLeaguesInfoPanel.FlipCard.
 */
using UnityEngine;

public class eLeagueInfo : MonoBehaviour {
	public void LeagueInfoButtonTapped() {
		rLeagueInfo leagueInfoRef = gameObject.GetComponent<rLeagueInfo>();
		Singleton<cLeaguesInfoPanel>.Instance.FlipCard(leagueInfoRef);
	}
}
