/*
 * Button event hooks on the dialog prefab, each forwarding a tap to the matching step on the
 * cHubCompletionView singleton.
 */
using UnityEngine;

public class eHubCompletionView : MonoBehaviour
{
	public void Close()
	{
		Singleton<cHubCompletionView>.Instance.Close();
	}

	public void ChestTapped()
	{
		Singleton<cHubCompletionView>.Instance.OpenChest();
	}

	public void RewardGemTapped()
	{
		Singleton<cHubCompletionView>.Instance.ShowRewardedHero();
	}

	public void RewardHeroTapped()
	{
		Singleton<cHubCompletionView>.Instance.CheckForReward();
	}
}
