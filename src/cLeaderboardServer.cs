/*
 * Sends the leaderboard and reward-claim GET requests and applies their responses to cLeaderboard,
 * cData and the reward panels. GetLeaderboards records in isCalledFromPoll whether the call came
 * from a poll, and GetLeaderboardsComplete reads it later, so overlapping requests share that one
 * flag. A successful leaderboard response fills every list on cLeaderboard, may open the winners
 * and reward panels, and reloads the league leaderboard. ClaimReward's response updates user data
 * and shows the claimed rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class cLeaderboardServer : Singleton<cLeaderboardServer> {
	private const string GET_LEADERBOARDS_URL_STRING = "lb/f/";
	private const string CLAIM_REWARD_URL_STRING = "claim_reward/f/";

	private bool isCalledFromPoll = false;

	/// <summary>
	/// The loader is hidden once a response arrives. The failure callback is empty, so on
	/// failure it stays visible.
	/// </summary>
	public void GetLeaderboards(bool isFromPoll = false){
		Singleton<SNSLoader>.Instance.Show(false);
		isCalledFromPoll = isFromPoll;
		// The path is the prefix followed directly by the game's UniqueId, with no separator.
		string GetLeaderboardsUrl = GET_LEADERBOARDS_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
		Singleton<cServer>.Instance.SendGetRequest(GetLeaderboardsUrl, GetLeaderboardsComplete, GetLeaderboardsFailed, kServer.REQUEST_TYPE.None, false);
	}

	private void GetLeaderboardsComplete(Dictionary<string,object> responseDict){
		// Any other response code, or a missing one, hides the loader and leaves the lists
		// unchanged.
		string responseCode = GenericHelper.GetString("i8", responseDict);
		if(responseCode != null && responseCode.Equals("5005")){
			Dictionary<string, object> leaderboardsDataDict = GenericHelper.GetDictionary("i322", responseDict);
			Singleton<cLeaderboard>.Instance.LeagueLeaderboardList = GenericHelper.GetList("i811", leaderboardsDataDict);
			Singleton<cLeaderboard>.Instance.LeagueStarsLeaderboardList = GenericHelper.GetList("i812", leaderboardsDataDict);
			Singleton<cLeaderboard>.Instance.TopPlayersLeaderboardList = GenericHelper.GetList("i810", leaderboardsDataDict);
			Singleton<cLeaderboard>.Instance.TopAlliancesLeaderboardList = GenericHelper.GetList("i814", leaderboardsDataDict);
			Singleton<cLeaderboard>.Instance.PreviousTournamentWinnersList = GenericHelper.GetList("i813", leaderboardsDataDict);

			Dictionary<string, object> prevTournamentResultsDict = GenericHelper.GetDictionary("i3470", responseDict);
			mLeagueReward mLeagueRewardObj = null;
			if(prevTournamentResultsDict != null){
				// Only the first key of the results dictionary is read, as the previous
				// tournament's league id; its tier dictionary supplies the idle time and the
				// reward data.
				string prevTournamentLeague = new List<string>(prevTournamentResultsDict.Keys)[0];
				Dictionary<string, object> prevLeagueTierDict = GenericHelper.GetDictionary(prevTournamentLeague, prevTournamentResultsDict);
				int prevIdleTimeToArriveAt12AM = GenericHelper.GetInt("i3471", prevLeagueTierDict);
				mLeagueRewardObj = new mLeagueReward(GenericHelper.GetDictionary("i3453", prevLeagueTierDict), prevTournamentLeague, prevIdleTimeToArriveAt12AM);
			}
			// On a poll refresh, the championship tab is rebuilt and the winners panel opened
			// before any reward panel.
			if(isCalledFromPoll){
				Singleton<cLeaderboard>.Instance.UpdateLeaderboardView();
				Singleton<cChampionshipWinnersPanel>.Instance.Open();
			}
			if(mLeagueRewardObj != null){
				Singleton<cChampionshipRewardPanel>.Instance.Open(mLeagueRewardObj);
			}
			// Mirrors cLeaderboardView's condition for showing the league leaderboard instead of
			// the join screen.
			if(Singleton<cData>.Instance.PlayerData.TournamentLeague!="5010" || Singleton<cData>.Instance.PlayerData.TournamentGroup!="5010"){
				Singleton<cLeaderboard>.Instance.LoadLeagueLeaderboard();
			}
			Singleton<SNSLoader>.Instance.Hide();
		} else {
			Singleton<SNSLoader>.Instance.Hide();
		}
	}

	private void GetLeaderboardsFailed(){
	}

// .........................CLAIM REWARD..........................

	public void ClaimReward(string rewardId){
		Singleton<SNSLoader>.Instance.Show(false);
		// For reward id r, the path is claim_reward/f/, then UniqueId, a slash and r.
		string requestUrl = CLAIM_REWARD_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + rewardId;
		Singleton<cServer>.Instance.SendGetRequest(requestUrl, ClaimRewardComplete, ClaimRewardFailed, kServer.REQUEST_TYPE.None, false);
	}

	private void ClaimRewardComplete(Dictionary<string,object> responseDict){
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cHUD>.Instance.ShowGlowOnLeaderboard(false);
		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i4", responseDict);
		// User data is merged only when the response carries it; the glow is cleared and the
		// claimed view shown either way.
		if(userDataDict != null){
			Singleton<cData>.Instance.UpdateUserData(userDataDict, true);
		}
		Singleton<cChampionshipRewardPanel>.Instance.ShowClaimedRewards();
	}

	private void ClaimRewardFailed(){
	}
}
