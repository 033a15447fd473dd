using System.Collections.Generic;

/// <summary>
/// The periodic poll, sent by cGameTick: its answer brings the player's current figures, new gifts
/// and supplies, and the news.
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
