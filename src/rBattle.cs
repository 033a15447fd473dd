/*
 * A MonoBehaviour that only exposes inspector references for the battle screen. They cover names,
 * health labels and bars, timer and turn indicators, army buttons, slash and hit sprites for each
 * element, counter, critical and HP loss labels, two flee dialogs, buff icon parents, skill labels
 * and three shaders. It has no methods.
 */
using UnityEngine;

public class rBattle : MonoBehaviour 
{
	public UITexture bg;
	
	public UILabel attackerNameLbl;
	public UILabel defenderNameLbl;
	
	public UILabel attackerHealthLbl;
	public UILabel defenderHealthLbl;
	public UISprite attackerhealthBarRed;
	public UISprite defenderhealthBarRed;
	public UISprite attackerHealthBarGlow;
	public UISprite defenderHealthBarGlow;
	
	public UISprite tigerEyes;
	public UILabel timerLbl;
	
	public UIButton armyAttackBtn;
	public UISprite pony;
	public UISprite belt;
	
	public UISprite amrySoldierTopBg;
	public UISprite amrySoldierDownBg;
	public UIButton armyInfoBtn;
	
	public UIGrid attackerGrid;
	public UIGrid defenderGrid;
	public UITexture mask;
	public UITexture maskSquare;
	/// <summary>
	/// Three separate shader references are kept: shader, grayScaleMask and greyScaleShader.
	/// </summary>
	public Shader shader;
	
	public Shader grayScaleMask;
	public Shader greyScaleShader;
	
	//Army
	public UISprite attackerArmySlash;
	public UISprite defenderArmySlash;
	
	//Attacker Elements
	public UISprite attackerSlashFire;
	public UISprite attackerSlashArcane;
	public UISprite attackerSlashIce;
	public UISprite attackerSlashStrength;
	
	//Defender
	public UISprite defenderSlashFire;
	public UISprite defenderSlashArcane;
	public UISprite defenderSlashIce;
	public UISprite defenderSlashStrength;
	
	//Effect normal
	public UISprite hit;
	
	
	//Effect Debuff
	public UISprite hitFire;
	public UISprite hitIce;
	public UISprite hitArcane;
	public UISprite hitStrength;
	
	
	//Both defeneder
	public UISprite defend;
	
	//Counter
	public UILabel myCounterText;			// self army counter
	public UILabel enemyCounterText;		// enmey army counter
	
    //critical strike text
    public UILabel myCriticalText;
    public UILabel enemyCriticalText;

	//HP Loss
	public UILabel hpLossLbl;
    
	/// <summary>
	/// As a serialized public field, 5 is only the starting value. A value stored in the scene or
	/// prefab replaces it.
	/// </summary>
	public int testInt=5;
	
	public GameObject attackerArmy;
	public GameObject defenderArmy;
    // flee dialog before battle
    public GameObject fleeDialogBeforeFirstAttack;
    public UILabel fleeDialogBeforeFirstAttack_Title;
    public UILabel fleeDialogBeforeFirstAttack_Text;
    public UILabel fleeDialogBeforeFirstAttack_Continue;
    /// <summary>
    /// The after-first-attack dialog has a second text line and an HP loss text that the
    /// before-first-attack dialog does not.
    /// </summary>
    public GameObject fleeDialogAfterFirstAttack;
    public UILabel fleeDialogAfterFirstAttack_Title;
    public UILabel fleeDialogAfterFirstAttack_Text1;
    public UILabel fleeDialogAfterFirstAttack_Text2;
    public UILabel fleeDialogAfterFirstAttack_HPLose_Text;
    public UILabel fleeDialogAfterFirstAttack_Continue;
    
    public UISprite glowOverlayCard;
    // buff collection
    public GameObject cachedBuffIcon;
    public GameObject attackerbuffParent;
    public GameObject defenderbuffParent;
    
     // buff collection end
    
    // for tutorial
    public GameObject enemyArmyButton;

	public GameObject myTurn;
	public UISprite myTurnLbl;
	public UISprite enemyTurnLbl;
	
	public GameObject enemyTurn;
	
	public UILabel myHeroTurn;
    public GameObject myHeroDefend;
    public GameObject enemyHeroDefend;
    
    public UILabel enemyHeroTurn;
    
    public UISprite myHeroTurnBg;
    public UISprite enemyHeroTurnBg;
    
    public UILabel myArmyTurn;
    public UILabel enemyArmyTurn;
    
    public UISprite myHeroTurnStripGlowTag;
    public UISprite enemyTurnStripGlowTag;


    public UILabel attackerSkill;
    public UILabel defenderSkill;

    public GameObject debugMode;
  
}
