/*
 * Inspector references for the end-of-battle dialog. They include the parent and its won and lost
 * variants, the league icon, banner and labels, the victory and defeat flags, the loot, XP, honour
 * and league bonus labels, the done button and three dot sprites.
 */
using UnityEngine;

public class rBattleEnd : MonoBehaviour 
{
	public GameObject battleEndDialogParent;
	public GameObject battleEndDialog;
	public GameObject battleEndWonDialog;
	public GameObject battleEndLossDialog;
	public GameObject wonGlow;
    public UITexture leagueIcon;
    public UISprite leagueBanner;
    public UILabel leagueLvl;
    public UILabel leagueName;
    public UILabel leagueLvlUnderName;
	
	public UISprite flagVicotry;
	public UISprite flagDefeat;

    /// <summary>
    /// Loot bonus and league bonus each have a container object in addition to their labels.
    /// </summary>
    public GameObject lootBonusObj;
    public GameObject leagueBonusObj;
	public UILabel battleEndCoinsLbl;
	public UILabel battleEndXpLbl;
	public UILabel battleEndHonorPointsLbl;
    public UILabel battleEndLeagueBonusCoinsLbl;
	public UILabel battleEndLootTitleLbl;
    public UILabel battleEndLeagueBonusTitleLbl;
    public UILabel battleEndLeaguePromotedLbl;
    public UILabel battleEndLeagueDemotedLbl;
	
	public UITexture battleEndWonTitleText;
	public UITexture battleEndHero;
	public UIButton battleEndDoneBtn;
	public UILabel battleEndDoneBtnLbl;
	
	public UISprite dot1;
	public UISprite dot2;
	public UISprite dot3;
}
