/*
 * Inspector-set references for the championship winners panel: title labels, league badge textures
 * and labels, the grid of rows and a player cell object.
 */
using UnityEngine;

public class rChampionshipWinnersPanel : MonoBehaviour {
	public UILabel previousWinnersTitleLabel;
	public UILabel congratulationsTitleLabel;
	public UILabel winnersTitleLabel;
	public UILabel leagueTypeLabel;
	public UILabel leagueSubCategoryLabel;
	public UITexture leagueIcon;
	public UITexture leagueTextholder;
	public UIGrid gridView;
	public GameObject playerCell;
}
