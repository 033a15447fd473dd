/*
 * Widget references for the not-strong-enough dialog; the two score labels turn red when that
 * score falls short.
 */
using UnityEngine;

public class rRequiredItemView : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel buyButtonLabel;
	
	public UILabel messageTextLabel;
	public UILabel requiredLabel;
	public UILabel requiredAttackScoreLabel;
    public UILabel requiredDefenseScoreLabel;
}
