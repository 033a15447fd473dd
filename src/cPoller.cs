using System.Collections.Generic;

/// <summary>
/// The periodic poll, sent by cGameTick: its answer brings the player's current figures, new gifts
/// and supplies, and the news; a poll also shows the previous tournament's result once.
/// </summary>
public class cPoller : Singleton<cPoller>
{
	private const string POLL_URL_STRING = "poll/f/";

	protected cPoller ()
	{
	}

	public void PollServer ()
	{
		string url = POLL_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
		Singleton<cServer>.Instance.SendGetRequest (url, PollComplete, PollFailed, kServer.REQUEST_TYPE.Poller, false);
	}

	/// <summary>
	/// Each part is applied only when the answer holds it; the user data also refreshes the HUD.
	/// </summary>
	public void PollComplete (Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> userData = GenericHelper.GetDictionary (kServer.GSI_USER_DATA, responseDict);
		if (userData != null) {
			Singleton<cData>.Instance.UpdateUserData (userData, true);
		}

		// The previous tournament's result, once while the next one runs; the flag is cleared at
		// the next break.
		mGameData gameData = Singleton<cData>.Instance.GameData;
		if (Singleton<cData>.Instance.PlayerData.IsInPreviousTournament == "5002" && gameData.Tournament.isTimeRemaining () && !gameData.IsTournamentResultShown) {
			gameData.IsTournamentResultShown = true;
			Singleton<cPlayerPrefs>.Instance.IsTournamentResultShown = gameData.IsTournamentResultShown;
			Singleton<cPlayerPrefs>.Instance.SavePrefs ();
			Singleton<cLeaderboard>.Instance.GetLeaderboardAfterPoll ();
		}

		Dictionary<string, object> supplies = GenericHelper.GetDictionary (kServer.GSI_SUPPLY_LIST, responseDict);
		if (supplies != null) {
			Singleton<cGifts>.Instance.ProcessReceivedSupplies (supplies);
		}
		Dictionary<string, object> gifts = GenericHelper.GetDictionary (kServer.GSI_GIFT_LIST, responseDict);
		if (gifts != null) {
			Singleton<cGifts>.Instance.ProcessReceivedGifts (gifts);
		}
		Dictionary<string, object> vipGifts = GenericHelper.GetDictionary (kServer.GSI_VIP_GIFT_LIST, responseDict);
		if (vipGifts != null) {
			Singleton<cGifts>.Instance.ProcessReceivedVipGifts (vipGifts);
		}

		Dictionary<string, object> news = GenericHelper.GetDictionary (kServer.GSI_NEWS, responseDict);
		if (news != null) {
			Singleton<cData>.Instance.PlayerData.News = news;
			Singleton<cHUD>.Instance.UpdateNewsCountNotification ();
		}
	}

	public void PollFailed ()
	{
	}
}
