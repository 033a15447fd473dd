/*
 * Inspector references for one item reward card: labels, placeholders, card sprites, item image
 * and glow. itemID is the only field that is not a UI reference.
 */
using UnityEngine;

public class rItemPackReward : MonoBehaviour 
{
	#region Member Variables
	public int itemID;
	public UILabel itemNameLabel;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel amountLabel;
	public UILabel itemCountLabel;
	public UISprite itemCard;
	public UISprite attackPlaceholder;
	public UISprite heroCardBorder;
	public UISprite defensePlaceholder;
	public UISprite amountPlaceholder;
	public UITexture itemImage;
	public UITexture rewardGlow;
	#endregion 
}
