/*
 * Inspector-wired widgets of one feeder card, plus the heroes the card stands for and a selection
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class rFeederSelectorScreenCard: MonoBehaviour 
{
    /// <summary>
    /// cHeroSliderSelector shows the first entry and caps its slider at this count, and an info tap
    /// opens the first entry's details, so the list must not be empty.
    /// </summary>
    public List<mHero> feeders;
    public bool isSelected = false;
    
    public UILabel feederAttack;
    public UILabel feederDefense;
	public UILabel countLabel;
    public UILabel championTypeLabel;
	public UILabel pureTagLabel;
	public UILabel maxEnhancedTagLabel;
    public UILabel selectedCountLabel;
    
    public UITexture feederImage;
    
    public UISprite rarityBackground;
    public UISprite championSlot;
    public UISprite feederCountSlot;
    public UISprite selectionTick;
	public UISprite pureTag;
	public UISprite maxEnhancedTag;
	public UISprite selectedCountHolder;
    public List<UISprite> evolutionStarList;
    public UISprite orderIcon;
	public UISprite championSlotBackground;
       
}
