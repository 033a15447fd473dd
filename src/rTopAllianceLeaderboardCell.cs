/*
 * Inspector-set references for one top-alliances row. It also stores an allianceID string
 * alongside its rank, name, honor, member and sigil widgets.
 */
using UnityEngine;

public class rTopAllianceLeaderboardCell : MonoBehaviour {
	public string allianceID;
	public UILabel serialNumberLabel;
	public UILabel allianceNameLabel;
	public UILabel honorpointsLabel;
	public UILabel infoButtonLabel;
	public UILabel membersLabel;
	public UILabel memberCountLabel;

	public UISprite darkOverlay;
	public UISprite playerRowBackground;
	public UISprite infoButton;
	public UISprite sigilIcon;
}
