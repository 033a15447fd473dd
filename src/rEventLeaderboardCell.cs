/*
 * Inspector references for one leaderboard row. It has labels for position, name, alliance, level
 * and score, plus sprites and textures for the row background, league badge, sigil, score image
 * and reward images. It holds no logic.
 */
using UnityEngine;

public class rEventLeaderboardCell : MonoBehaviour 
{
	//Contents
	public UILabel serialNumberLabel;
	public UILabel playerNameLabel;
	public UILabel allianceNameLabel;
	public UILabel userlevel;
	public UILabel scoreLbl;
	public UISprite darkOverlay;
	public UISprite playerRowBackground, leagueBadge;
	public UISprite sigilIcon;
    public UISprite sigilIconHolder;
    public UITexture scoreImage;
    public UISprite honorIcon;
    public GameObject userRewards;
    public UITexture[] userRewardTexture;
}
