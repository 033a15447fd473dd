using System.Collections.Generic;

#region cEventLeaderboardServer is responsible for sending and receiving leaderboard data from the server.
public class cEventLeaderboardServer : Singleton<cEventLeaderboardServer>
{
	private const string GET_EVENT_LEADERBOARDS_URL_STRING	= "lb/f/";
	
	// Send event leaderboard request.
	public void GetEventLeaderboard()
	{
		Singleton<SNSLoader>.Instance.Show(false);
		string _reqUrl = GET_EVENT_LEADERBOARDS_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
		
		// The view is opened before this reply arrives; LoadEvent runs only on success. A failure
		// is reported by cErrorHandler, and cServer.Close hides the loader.
		Singleton<cServer>.Instance.SendGetRequest(_reqUrl, GetEventLeaderboardSuccess, GetEventLeaderboardFailure, kServer.REQUEST_TYPE.None, false);
	}

	public void GetEventLeaderboardSuccess(Dictionary<string, object> responseDict)
	{
		// Both dictionaries must be stored before LoadEvent, which reads them.
		Singleton<cEventLeaderboard>.Instance.responseDict = GenericHelper.GetDictionary("i322", responseDict);
		Singleton<cEventLeaderboard>.Instance.userQualifiedEventDict = GenericHelper.GetDictionary("i3378", responseDict);

		Singleton<cEventLeaderboard>.Instance.LoadEvent();
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void GetEventLeaderboardFailure()
	{}
}
#endregion
