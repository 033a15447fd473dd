/*
 * Inspector references for the battle info panel: reward and honour labels, the flee button with
 * its cost and stamina icon, up and down buttons, and an info label.
 */
using UnityEngine;

public class rBattleInfo : MonoBehaviour 
{
	public GameObject holder;
	public UILabel coinsLbl;
	public UILabel xpLbl;
    public UILabel honorPointsGainTitleLbl;
    public UILabel honorPointsLoseTitleLbl;
	public UILabel honorPointsGainLbl;
	public UILabel honorPointsLoseLbl;
	public UIButton fleeBtn;
	public UILabel fleeBtnLbl;
	public UILabel fleeCostLbl;
	public UISprite staminaIcon;
	public GameObject	upButton;
	public GameObject		downButton;
	public UILabel		infoLbl;
}
