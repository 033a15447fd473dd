/*
 * Holds the widget references of the hub completion dialog prefab, set on the prefab;
 * cHubCompletionView reads it via GetComponent after instantiating the prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class rHubCompletionView : MonoBehaviour
{
	/// <summary>
	/// Scaled from zero for the dialog intro and punched afterwards.
	/// </summary>
	public UIWidget dialogContainer;

	/// <summary>
	/// Shared by the gem reward and the item reward; which children are active decides which one is
	/// shown.
	/// </summary>
	public UIWidget rewardItemContainer;

	public UIWidget rewardHeroContainer;

	/// <summary>
	/// Has the sprite animation component that plays the chest opening frames.
	/// </summary>
	public UISprite chest;

	public UISprite background;

	public UISprite heroCardFrameContainer;

	public UISprite paperBackgroundContainer;

	public UISprite progressBarPlaceholder;

	public UISprite progressBar;

	public UISprite orderIcon;

	public UISprite attackPlaceholder;

	public UISprite defensePlaceholder;

	public UISprite amountPlaceholder;

	public UITexture rewardGem;

	public UITexture rewardItemImage;

	public UITexture heroImage;

	/// <summary>
	/// Three glows, spun endlessly by RotateGlow: the dialog glow, the gem or item glow, and the
	/// hero glow.
	/// </summary>
	public UITexture glow;

	public UITexture rewardGlow;

	public UITexture rewardHeroGlow;

	public UILabel rewardLabel;

	public UILabel rewardItemAttackLabel;

	public UILabel rewardItemDefenseLabel;

	public UILabel rewardItemAmountLabel;

	public UILabel itemCountLabel;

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

	public UILabel levelTextLabel;

	public UILabel expLabel;

	public UIButton closeButton;

	public UIButton chestButton;

	public UIButton rewardGemCloseButton;

	public UIButton rewardHeroCloseButton;

	/// <summary>
	/// Activated from the start for as many entries as the hero's Evolution value, so it needs at
	/// least that many.
	/// </summary>
	public List<UISprite> evolutionStarList;
}
