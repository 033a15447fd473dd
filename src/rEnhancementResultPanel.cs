/*
 * Inspector references for the popup shown after an enhancement: the hero's card with its stars
 * and order icon, labels for level, experience, attack, defense, evolution, feeders and bonus, and
 * a close button.
 */
using System.Collections.Generic;
using UnityEngine;

public class rEnhancementResultPanel : MonoBehaviour // Class holding all references, NEVER define methods here
{
    public UISprite popupContainer;
    public UISprite rarityBackground;
    public UITexture heroImage;
    public UISprite orderIcon;
    public List<UISprite> evolutionStarList;

    public UILabel titleLabel;
    public UILabel heroNameLabel;
    public UILabel levelLabel;
    public UILabel expLabel;
    public UILabel attackLabel;
    public UILabel defenseLabel;
    public UILabel evolutionLabel;
    public UILabel feedersLabel;
    public UILabel bonusLabel;

    public UIButton closeButton;
}
