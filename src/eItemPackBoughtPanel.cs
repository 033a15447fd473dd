/*
 * Tap handlers for the panel shown after a pack is bought. Each forwards to one method of the
 * cItemPackBoughtPanelView singleton, for the gem, hero or item reward.
 */
using UnityEngine;

public class eItemPackBoughtPanel : MonoBehaviour 
{
	public void RewardGemTapped()
	{
		Singleton<cItemPackBoughtPanelView>.Instance.ShowRewardGem();
	}
	
	public void RewardHeroTapped()
	{
		Singleton<cItemPackBoughtPanelView>.Instance.CheckForHeroReward();
	}
	
	public void RewardItemTapped()
	{
		Singleton<cItemPackBoughtPanelView>.Instance.CheckForReward();
	}
}
