/*
 * Inspector references for the hero card shown as a pack reward. They cover the frame, background,
 * progress bar, order icon, hero image and glow; labels for rarity, name, attack, defense,
 * evolution grade, order, skill, mana, story, level and exp; and a list of evolution star sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class rItemPackHeroReward : MonoBehaviour 
{

	#region Member Variables
	public UISprite heroCardFrameContainer;
	public UISprite paperBackgroundContainer;
	public UISprite progressBarPlaceholder;
	public UISprite progressBar;
	public UISprite orderIcon;
	public UITexture heroImage;
	public UITexture rewardGlow;
	public UILabel rarityTypeLabel;
	public UILabel heroNameLabel;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel evoGradeTextLabel;
	public UILabel evoGradeLabel;
	public UILabel orderLabel;
	public UILabel skillTextLabel;
	public UILabel skillLabel;
	public UILabel skillDescriptionLabel;
	public UILabel manaValueLabel;
	public UILabel requiredManaLabel;
	public UILabel storyTextLabel;
	public UILabel heroDescriptionLabel;
	public UILabel levelLabel;
	public UILabel expLabel;
	public List<UISprite> evolutionStarList;
	#endregion 
}
