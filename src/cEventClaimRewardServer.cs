/*
 * Sends a GET request to claim one reward while showing the loader, with a path made of the claim
 * prefix, the game's UniqueId and the reward id. On success it hides the loader and passes the
 * reply to cEventClaimReward, then applies any i4 user-data diff. The failure handler does
 * nothing.
 */
using System.Collections.Generic;

#region cEventClaimRewardServer is responsible for sending and receiving reward claims from the server.
public class cEventClaimRewardServer : Singleton<cEventClaimRewardServer>
{
	private const string EVENT_CLAIM_REWARD = "claim_reward/f2/";

	// Send event claim request.
	public void EventClaimReward(string rewardId)
	{
		Singleton<SNSLoader>.Instance.Show(false);
		string _reqUrl = EVENT_CLAIM_REWARD + Singleton<cData>.Instance.GameData.UniqueId + "/" + rewardId;
		
		Singleton<cServer>.Instance.SendGetRequest(_reqUrl, EventClaimRewardComplete, EventClaimRewardFailed, kServer.REQUEST_TYPE.None, false);
	}

	// Parse the response.
	public void EventClaimRewardComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cEventClaimReward>.Instance.EventClaimRewardCompleteOnServer(responseDict);

		Dictionary<string, object> _dctDiff = GenericHelper.GetDictionary("i4", responseDict);

		if(_dctDiff != null) {
			Singleton<cData>.Instance.UpdateUserData (_dctDiff, true);
		}
	}

	public void EventClaimRewardFailed()
	{

	}
}
#endregion
