/*
 * Inspector-set references for the whole leaderboard screen, grouped by tab. They cover the tab
 * buttons and labels, the championship join and league views, and the league-stars, top-players
 * and top-alliances grids with their cells. cTopPlayersLeaderboard reads the title label, grid and
 * player cell of the top-players group.
 */
using UnityEngine;
using System.Collections.Generic;

public class rLeaderboard : MonoBehaviour {
	public List<UIButton> tabList;
	public List<UILabel> tabLabelList;
	public List<UIWidget> leaderBoardTabsItemsContainer;

	public UIWidget joinChampionshipLeagueContainer;
	public UIWidget leagueLeaderboardContainer;

	public UILabel championshipIntroLabel1;
	public UILabel championshipIntroLabel2;
	public UILabel championshipStartLabel;
	public UILabel championshipStartTimerLabel;
	public UILabel leagueLabel;
	public UILabel yourLeagueLabel;
	public UILabel leagueSubCategoryLabel;
	public UILabel joinScreenPreviousWinnersButtonLabel;
	public UITexture leagueBadgeImage;
	public UISprite leagueBadgeGlow;
	public UITexture leagueBadgeTextHolder;
	public UISprite joinScreenPreviousWinnersButton;
	public UISprite goToRaidsButton;

	public UISprite tabGlowLine;

	public UIGrid leagueLeaderboardGridView;
	public UILabel championshipTypeLabel;
	public UILabel endsInLabel;
	public UILabel timeRemainingLabel;
	public UILabel championshipEndedLabel;
	public UILabel publishingResultsLabel;
	public UILabel previousWinnersLabel;
	public UILabel firstLabel;
	public UILabel secondLabel;
	public UILabel thirdLabel;
	public UILabel firstValueLabel;
	public UILabel secondValueLabel;
	public UILabel thirdValueLabel;
	public UITexture tournamentLeagueBadgeTextHolder;
	public UITexture tournamentLeagueBadgeImage;
	public UILabel tournamentLeagueSubcategoryLabel;
	public UISprite previousWinnersButton;
	public rLeagueLeaderboardCell leagueLeaderboardPlayerCell;

	public UIGrid leagueStarsLeaderboardGridView;
	public UILabel leagueStarsLabel;
	public UILabel leagueStarsIntroLabel;
	public rLeagueStarsLeaderboardCell leagueStarsPlayerCell;

	public UILabel topPlayersTitleLabel;
	/// <summary>
	/// The grid's children are reused as rows in order, and children beyond the player count are
	/// destroyed. The UIScrollView in its parents is reset while the first six rows are built.
	/// </summary>
	public UIGrid topPlayersLeaderboardGridView;
	/// <summary>
	/// Row filled by cTopPlayersLeaderboard with the local player's rank, name, alliance, honor
	/// points and league badge, apart from the grid rows.
	/// </summary>
	public rTopPlayersLeaderboardCell topPlayersLeaderboardPlayerCell;

	public UILabel topAlliancesTitleLabel;
	public UIGrid topAlliancesLeaderboardGridView;
	public UIPanel topAlliancesLeaderboardScrollPanel;
	public UISprite topAlliancesPaperBackground;
	public UIWidget topAlliancesScrollCollidor;
	public rTopAllianceLeaderboardCell topAlliancesLeaderboardPlayerCell;
}
