/*
 * Holds inspector-set references for the raids screen. These cover the player header, the stamina
 * and level bars, the raid and war tab buttons, the empty-state views, the mask shaders and
 * textures, the enemy alliance display, the result stamps and the league badge. It has no methods.
 */
using UnityEngine;

public class rRaidsView : MonoBehaviour
{
    public GameObject raidsView;

	public UISprite leaderTextureFrame;
	public UIButton leaderFrameBtn;
    //Paper Base
    public UISprite paperBackground;

    //avatar stuff
    public UITexture leaderTexture;

    //Paper bottom
    public GameObject playerA;
    public GameObject playerB;
    public UILabel staminaLbl;
    public UILabel staminaTimerLbl;
    public UILabel armySizeLbl;
    public UILabel playerName;
    public UILabel allianceName;
    public UISprite allianceSigil;
    public UISprite allianceSigilFrame;
    public UILabel raidsTitleLbl;

    //Buttons
    public UIButton raidsBtn;
    public UILabel raidsBtnLbl;
    public UIButton warsBtn;
    public UILabel warsBtnLbl;

    //No wars available
    public GameObject noWarBg;
    public UILabel warComingSoonLbl;
    public UISprite emptyRaidImage;
    public UILabel noOpponensfoundLbl;

    /// <summary>
    /// Two Shader fields sit alongside three mask textures; this class does not assign them.
    /// </summary>
    public Shader maskShader;
    public UITexture mask;
    public UITexture maskSquare;
    public UITexture maskOpponent;
    public Shader shader;

    public GameObject noAllianceIcon;

    //level number
    public UILabel levelLbl;

    public UILabel coinsLbl;
    //Tholos Of Might
    public UISprite lvlfillBar;

    public UISprite enemyAllianceIcon;
    public GameObject enemyNoAlliance;

	public UISprite enemyStroke;
	public UISprite enemyGlow;
	
    public GameObject opponent;

    public UIButton closebtn;

    /// <summary>
    /// Won and lost results each have their own object and label.
    /// </summary>
    public GameObject RaidStamp;
    public Transform stamp;
    public GameObject wonStamp;
    public GameObject lostStamp;
    public UILabel wonStampLbl;
    public UILabel lostStampLbl;

    public UILabel honour;
    public UIButton honourBtn;
    public UILabel leagueSubCategoryLabel;

    public UITexture leagueBadgeImage;
	public UITexture leagueBadgeTextHolder;

    public UIButton attackBtn;

    public UILabel staminaText;
    public UISprite staminafillBar;
    public UILabel staminaCount;
    public UIButton staminaButton;

    public UIButton levelButton;

}
