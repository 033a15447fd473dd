/*
 * Forwards the reward panel's close and claim button taps to the cChampionshipRewardPanel
 * singleton.
 */
using UnityEngine;

public class eChampionshipRewardPanel : MonoBehaviour {
	public void CloseButtonTapped() {
		Singleton<cChampionshipRewardPanel>.Instance.Close();
	}

	public void ClaimButtonTapped() {
		Singleton<cChampionshipRewardPanel>.Instance.ClaimReward();
	}
}
