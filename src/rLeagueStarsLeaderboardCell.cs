/*
 * Inspector-set references for one row of the league stars leaderboard: rank, name, alliance and
 * star labels, plus overlay, highlight, badge, sigil and scout sprites.
 */
using UnityEngine;

public class rLeagueStarsLeaderboardCell : MonoBehaviour {
	public UILabel serialNumberLabel;
	public UILabel playerNameLabel;
	public UILabel allianceNameLabel;
	public UILabel leagueStarsLabel;
	public UILabel scoutButtonLabel;

	public UISprite darkOverlay;
	public UISprite playerRowBackground;
	public UISprite leagueBadge;
	public UISprite sigilIcon;
	public UISprite sigilIconHolder;
	public UISprite scoutButton;
}
