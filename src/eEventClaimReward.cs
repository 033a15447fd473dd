/*
 * Forwards the claim-reward button press to the server claim call on the cEventClaimReward
 * singleton.
 */
using UnityEngine;

public class eEventClaimReward : MonoBehaviour
{

	public void ClaimRewardClicked() 
	{
		Singleton<cEventClaimReward>.Instance.ClaimRewardOnServer ();
	}

}
