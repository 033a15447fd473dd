/*
 * Inspector references for the hero enhancement panel, grouped by the comments below into labels,
 * buttons, the player's gold and gems, the hero card, the feeder cards and the animation layers.
 * Nothing here acts on them. Renaming a field drops its assignment in the prefab, because Unity
 * matches serialized fields by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class rEnhancePanel : MonoBehaviour // Class holding all references, NEVER define methods here
{
    // Top half labels
    public UILabel selectHeroInfoLabel;
    public UILabel cardCountLabel;
    public UILabel enhanceCostLabel;
    public UILabel enhanceCostValueLabel;
    public UILabel costPerFeederLabel;
    public UILabel costPerFeederValueLabel;
    public UILabel enhanceButtonLabel;
    public UILabel guidanceLabel;

    // Buttons
    public UIButton enhanceButton;
    public UIButton heroButton;
    public UIButton feederButton;

    // User value holders
    public UILabel goldLabel;
    public UILabel gemLabel;

    // Hero to be enhanced
    public UISprite heroToBeEnhancedCard;
    public UISprite defaultHeroImage;
    public UITexture heroImage;
    public UISprite rarityBackground;
    public UISprite heroAttackDefenseValueHolder;
    public UISprite championSlotHolder;
    public UISprite championTypeSlot;
    public UISprite championTypeSlotBackground;
    public UISprite heroOrderIconHolder;
    public UISprite heroOrderIcon;
    public UISprite heroInfoButtonHolder;
    public UISprite enhanceDetailsBackground;
    /// <summary>
    /// One sprite per evolution star on the hero card; the list length comes from the inspector.
    /// </summary>
    public List<UISprite> heroEvolutionStarList;
    public UILabel championTypeLabel;
    public UILabel heroNameLabel;
    public UILabel heroAttackLabel;
    public UILabel heroDefenseLabel;

    // Feeders
    public UISprite feederCardsContainer;
    /// <summary>
    /// Slots for feeder card thumbnails, as many as the inspector lists.
    /// </summary>
    public List<GameObject> feederThumbnailList;
    public GameObject feederCardFallingDestination;
    public Shader shader;

    // Animation
    public UISprite hideableItemsContainer;
    public UIWidget animationItemsContainer;
    public UITexture darkLayer;
    public UITexture glowLayer;
    public UISprite heroGlow;
    public UISprite heroBangGlow;
}
