/*
 * Inspector references for the pack-bought panel. It holds one container and one close button each
 * for the gem, hero and item reward, plus a glow and a background.
 */
using UnityEngine;

public class rItemPackBoughtPanel : MonoBehaviour 
{

	#region Member Variables
	public UITexture glow;
	public UISprite background;
	public rItemPackReward rewardGemItemContainer;
	public rItemPackHeroReward rewardHeroItemContainer;
	public rItemPackReward rewardItemContainer;
	public UIButton rewardGemCloseButton;
	public UIButton rewardHeroCloseButton;
	public UIButton rewardItemCloseButton;
	#endregion 
}
