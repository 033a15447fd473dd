using UnityEngine;

/// <summary>
/// Scene references for the army HUD on the ground, for both sides.
/// </summary>
public class rArmyInfo : MonoBehaviour 
{
	public GameObject myArmyHolder;				// self army hud holder
	public GameObject enemyArmyHolder;			// enemy army hud holder
	public UISprite myInfoHolder;				// area contening most ground ui for my player
	public GameObject mySoldier;				// self army soldier bunch
	public UISprite enemyInfoHolder;			// area contening most ground ui for enemy player
	public GameObject enemySoldier;				// enemy soldier ssets
	public UISprite myActiveStateGlow;			// self  hland active glow
	public UISprite enemyActiveStateGlow;		// enemy hland active glow
	public UILabel attackerDmg;					// self army damage hit
	public UILabel attackerCounter;				// self army  can hurt when enemy attack
	public UILabel defenderDmg;					// enemy army damage hit
	public UILabel defenderCounter;				// enemy army damage counter
}
