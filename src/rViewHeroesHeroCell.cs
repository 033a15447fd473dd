/*
 * Inspector-wired widgets of one hero card in the heroes dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class rViewHeroesHeroCell: MonoBehaviour 
{
    /// <summary>
    /// Set by FillHeroCardData and read by eViewHeroesHeroCell when the card is tapped.
    /// </summary>
    public mHero hero;
	public UITexture heroImage;
	public UILabel heroAttack;
  	public UILabel heroDefense;
  	public UILabel countLabel;
  	public UILabel championTypeLabel;
	public UILabel maxEnhancedTagLabel;
	
	public UISprite rarityBackground;
	public UISprite championSlot;
	public UISprite heroCountSlot;
	public UISprite maxEnhancedTag;
    /// <summary>
    /// Must hold at least as many entries as any shown hero's evolution.
    /// </summary>
    public List<UISprite> evolutionStarList;
    public UISprite orderIcon;
	public UISprite championSlotBackground;
	
}
