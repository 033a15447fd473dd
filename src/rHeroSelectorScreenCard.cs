/*
 * Inspector-wired widgets of one hero selector card, plus the hero it shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class rHeroSelectorScreenCard: MonoBehaviour 
{
    public mHero hero;
    public UITexture heroImage;
    /// <summary>
    /// eHeroSelectorScreenCard compares this to "HERO_SELECTOR_FOR_EVOLUTION_FEEDER", and the empty
    /// default routes clicks to cHeroSelectorScreen.
    /// </summary>
    public string selectorType = string.Empty;
    
    public UILabel heroAttack;
    public UILabel heroDefense;
	public UILabel countLabel;
    public UILabel championTypeLabel;
	public UILabel maxEnhancedLabel;

    public UISprite rarityBackground;
    public UISprite championSlot;
    public UISprite heroCountSlot;
	public UISprite maxEnhancedTag;
    public List<UISprite> evolutionStarList;
    public UISprite orderIcon;
	public UISprite championSlotBackground;
}
