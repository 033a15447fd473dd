using UnityEngine;

/// <summary>
/// References for one top-players row, filled by cTopPlayersLeaderboard. darkOverlay marks odd
/// rows; playerRowBackground and a hidden scoutButton mark the local player; sigilIconHolder is
/// hidden when the player has no alliance.
/// </summary>
public class rTopPlayersLeaderboardCell : MonoBehaviour {
	public UILabel serialNumberLabel;
	public UILabel playerNameLabel;
	public UILabel allianceNameLabel;
	public UILabel honorpointsLabel;
	public UILabel scoutButtonLabel;
	public UILabel leagueSubCategoryLabel;

	public UISprite darkOverlay;
	public UISprite playerRowBackground;
	public UISprite leagueBadge;
	public UISprite leagueBadgeTextHolder;
	public UISprite sigilIcon;
	public UISprite sigilIconHolder;
	public UISprite scoutButton;
}
