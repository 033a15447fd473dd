/*
 * Inspector references for one hero card: the texture, grey background, skill, attack and defence
 * labels, mana cost widgets, glows, a hidden card sprite, a defend tag and borders.
 */
using UnityEngine;

public class rHero : MonoBehaviour 
{
	public UITexture heroTex;
	public UISprite greyBg;
	public GameObject holder;
	public UILabel skillLbl;
	public GameObject attackHolder;
	public UILabel attack;
	public GameObject defencekHolder;
	public UILabel defence;
	public UIWidget infoHolder;
	/// <summary>
	/// This is a second set of attack, defence and skill labels and icons, separate from the ones
	/// under attackHolder and defencekHolder.
	/// </summary>
	public UILabel coverAttack;
	public UISprite coverAttackIcon;
	public UISprite coverDefenceIcon;
	public UILabel coverDefence;
	public GameObject statsHolder;
	public UISprite statsBg;
	
	public UILabel coverSkillLbl;
	public UISprite manaCostIcon;
	public UILabel manaCostLbl;
	public UISprite skillButtonBg;
	
	public UISprite activeStateGlow;
	public UISprite skillActiveStateGlow;

	// for attack animation  hide card before revealing it
	public UISprite hiddenCard;
	public UISprite enemyActiveGlow;
	
	public GameObject defendTag;
	public UISprite border;
	public UISprite borderEffect;
}
