/*
 * Inspector-set references for one championship winners row. eChampionshipWinnersCell reads
 * playerNameLabel from it to choose the player to scout.
 */
using UnityEngine;

public class rChampionshipWinnersCell : MonoBehaviour {
	public UILabel serialNumberLabel;
	public UILabel playerNameLabel;
	public UILabel allianceNameLabel;
	public UILabel honorpointsLabel;
	public UILabel prizeLabel;
	public UILabel scoutButtonLabel;

	public UISprite darkOverlay;
	public UISprite playerRowBackground;
	public UISprite sigilIcon;
	public UISprite sigilIconHolder;
	public UISprite scoutButton;
}
