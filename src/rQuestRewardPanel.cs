/*
 * Widget references for the reward dialog, assigned in the prefab and read by cQuestRewardPanel.
 * That class fades background1 and glowBackground, spins the glow, slides the frame and paper
 * containers, and shows or hides the three buttons by tutorial and hub state. It also activates
 * evolution stars in order up to the hero's Evolution, so the list needs at least that many
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class rQuestRewardPanel : MonoBehaviour
{
	public UIWidget awardedHeroContainer;
	public UIWidget awardedGoldContainer;

	public UILabel rewardLabel;

	public UISprite background1;
	public UITexture goldBag;
	public UITexture glowBackground;
	
	//HERO CARD
	public UILabel heroNameLabel;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel levelLabel;
	public UILabel levelTextLabel;
	public UILabel expLabel;
	public UILabel rarityTypeLabel;
	public UILabel evoGradeTextLabel;
	public UILabel evoGradeLabel;
	public UILabel orderLabel;
	public UILabel manaValueLabel;
	public UILabel requiredManaLabel;
	public UILabel skillTextLabel;
	public UILabel skillLabel;
	public UILabel skillDescriptionLabel;
	public UILabel storyTextLabel;
	public UILabel heroDescriptionLabel;
    public UILabel goToAltarLabel;
	
	public List<UISprite> evolutionStarList;
	
	public UISprite orderIcon;
	public UISprite heroCardFrameContainer;
	public UISprite paperBackgroundContainer;
	public UISprite progressBarPlaceholder;
	public UISprite progressBar;
	
	public UIButton goToAltarButton;

	public UITexture heroImage;

    public UIButton closeButton;
    public UIButton fullScreenCloseButton;
}
