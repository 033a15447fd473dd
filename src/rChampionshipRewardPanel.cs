/*
 * Inspector-set references for the championship reward panel. It has one container for claimable
 * rewards and one for claimed rewards, plus its labels and glow texture.
 */
using UnityEngine;

public class rChampionshipRewardPanel : MonoBehaviour {
	public UIWidget claimableRewardsContainer;
	public UIWidget claimedRewardsContainer;

	public UILabel titleLabel;
	public UILabel winnerPlaceDetailLabel;
	public UILabel rewardLabel;
	public UILabel starRewardLabel;
	public UILabel gemRewardLabel;
	public UILabel claimButtonLabel;

	public UITexture glow;
	public UILabel rewardedGemsLabel;
}
