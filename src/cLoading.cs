using System.Collections;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

/// <summary>
/// The loading sequence from launch to play: the start request to the server, the game and player
/// data, the downloads the data asks for, the iso world and the HUD. Each phase starts the next;
/// the download queues move it on themselves after their last request.
/// </summary>
public class cLoading : Singleton<cLoading>
{
	private const string START_URL_STRING = "gu/f/";

	public kLoading.LOADING_PHASE loadingPhase = kLoading.LOADING_PHASE.None;

	/// <summary>
	/// The start answer; live-ops events, quests and the announcement are read from it.
	/// </summary>
	public Dictionary<string, object> ecResponseDict;

	private bool isTickerStarted;

	protected cLoading ()
	{
	}

	/// <summary>
	/// Runs first at launch: a clean error state and the server address from the settings file.
	/// </summary>
	public void InitialChecks ()
	{
		loadingPhase = kLoading.LOADING_PHASE.None;
		Singleton<cErrorHandler>.Instance.connectionError = false;
		Singleton<cErrorHandler>.Instance.deviceError = false;

		TextAsset settings = Resources.Load<TextAsset> (kLoading.SETTINGS_FILE);
		if (settings != null) {
			Dictionary<string, object> settingsDict = JSON.Parse (settings.text) as Dictionary<string, object>;
			string serverIP = GenericHelper.GetString (kLoading.SETTINGS_SERVER_IP, settingsDict);
			if (!string.IsNullOrEmpty (serverIP)) {
				Singleton<cData>.Instance.GameData.ServerIP = serverIP;
			}
		}
	}

	public void Open ()
	{
		Singleton<cLoadingView>.Instance.Open ();
		Singleton<cAudioUtilities>.Instance.PlayBgmLoading ();
		ExecuteLoadingPhase (kLoading.LOADING_PHASE.ConnectToServer);
	}

	/// <summary>
	/// Once loading has completed, late calls from the download queues (textures asked for later)
	/// are ignored.
	/// </summary>
	public void ExecuteLoadingPhase (kLoading.LOADING_PHASE phase)
	{
		if (loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted) {
			return;
		}
		loadingPhase = phase;
		Singleton<cLoadingView>.Instance.ShowPhase (phase);

		switch (phase) {
		case kLoading.LOADING_PHASE.ConnectToServer:
			SendStartRequest ();
			break;

		case kLoading.LOADING_PHASE.DownloadAssets:
			if (!Singleton<cUpdates>.Instance.DownloadUpdates ()) {
				ExecuteLoadingPhase (kLoading.LOADING_PHASE.DownloadWebTextures);
			}
			break;

		case kLoading.LOADING_PHASE.DownloadWebTextures:
			if (!Singleton<cWebTextureUpdates>.Instance.DownloadWebTextures ()) {
				ExecuteLoadingPhase (kLoading.LOADING_PHASE.DownloadLocalizationFile);
			}
			break;

		case kLoading.LOADING_PHASE.DownloadLocalizationFile:
			// The localization ships with the build; there is nothing to fetch.
			ExecuteLoadingPhase (kLoading.LOADING_PHASE.CreateWorld);
			break;

		case kLoading.LOADING_PHASE.CreateWorld:
			CreateWorld ();
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// An EC request: fixed timeout, since the server's own timeout is not known yet.
	/// </summary>
	private void SendStartRequest ()
	{
		string url = START_URL_STRING + SystemInfo.deviceUniqueIdentifier;
		Singleton<cServer>.Instance.SendGetRequest (url, StartRequestComplete, StartRequestFailed, kServer.REQUEST_TYPE.EC, false);
	}

	public void StartRequestComplete (Dictionary<string, object> responseDict)
	{
		ecResponseDict = responseDict;

		Singleton<cData>.Instance.LoadGameData (responseDict);
		Singleton<cElasticErrorLog>.Instance.elasticUrl = GenericHelper.GetString (kServer.GSI_ELASTIC_URL, responseDict);
		// A download address given as a path is taken on the game server.
		mGameData gameData = Singleton<cData>.Instance.GameData;
		if (!string.IsNullOrEmpty (gameData.DownloadURL) && !gameData.DownloadURL.Contains ("://")) {
			gameData.DownloadURL = Singleton<cServerHelper>.Instance.GetServerUrl () + gameData.DownloadURL;
		}

		Singleton<cLeagueHelper>.Instance.ParseData ();
		Singleton<cQuestHelper>.Instance.LoadQuestProgressData (responseDict);
		Singleton<cEvent>.Instance.eventsDataLst.Clear ();
		Singleton<cEvent>.Instance.LoadLiveOpsEvents ();

		ExecuteLoadingPhase (kLoading.LOADING_PHASE.DownloadAssets);
	}

	public void StartRequestFailed ()
	{
	}

	/// <summary>
	/// The game clock runs from here on, through the tutorial too. A player past the first level
	/// has been through the tutorial, which ends with the first level up, so it is not replayed on
	/// a new device.
	/// </summary>
	private void CreateWorld ()
	{
		Singleton<cGame>.Instance.CreateAndDestroyIsoWorld ();
		Singleton<cHUD>.Instance.Initialize ();

		Singleton<cData>.Instance.GameData.StartGameTicker = true;
		if (!isTickerStarted) {
			isTickerStarted = true;
			StartCoroutine (StartTicker ());
		}

		if (!Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted && Singleton<cData>.Instance.PlayerData.Level > 1) {
			Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted = true;
		}
		Singleton<cTutorialNew>.Instance.ValidateTutorialState ();

		if (Singleton<cTutorialNew>.Instance.IsTutorialMode ()) {
			StartCoroutine (OpenTutorial ());
		} else {
			GamePlayModeStart ();
		}
	}

	/// <summary>
	/// The HUD made by Initialize starts before the next frame's updates; its Tick needs that Start.
	/// </summary>
	private IEnumerator StartTicker ()
	{
		yield return null;
		Singleton<cGameTick>.Instance.StartTicker ();
	}

	/// <summary>
	/// The new world resets its camera on the next frame; the tutorial's zoom starts after that.
	/// </summary>
	private IEnumerator OpenTutorial ()
	{
		yield return null;
		Singleton<SNSLoader>.Instance.Hide ();
		Singleton<cTutorialNew>.Instance.Open ();
	}

	/// <summary>
	/// Play begins: directly after loading, or when the tutorial completes.
	/// </summary>
	public void GamePlayModeStart ()
	{
		loadingPhase = kLoading.LOADING_PHASE.LoadingCompleted;
		Singleton<cLoadingView>.Instance.DestoryLoading ();
		Singleton<SNSLoader>.Instance.Hide ();
		Singleton<cHUD>.Instance.EnableHud ();
		Singleton<cHUD>.Instance.AnimateHudPosition ();
		Singleton<cAudioUtilities>.Instance.PlayBgmIsomap ();
		Singleton<cHouseKeeping>.Instance.HouseKeeping ();
		Singleton<cViewCache>.Instance.PreLoadViews ();

		if (Singleton<cAnnouncement>.Instance.CheckAnnouncement ()) {
			Singleton<cAnnouncement>.Instance.ShowAnnouncement ();
		} else if (Singleton<cDailyBonus>.Instance.CheckForDailyBonus ()) {
			Singleton<cDailyBonus>.Instance.Open ();
		}
	}

	/// <summary>
	/// The reconnect of the error dialogs: the queue and error state are cleared, the open views
	/// close and the loading starts over with the start request, so the game goes on once the
	/// server answers.
	/// </summary>
	public void RetryConnection ()
	{
		Singleton<cServer>.Instance.Close ();
		// A view whose close leaves it on the stack ends the loop.
		for (GameObject closed = null; Singleton<cViewStack>.Instance.IsViewOpen () && Singleton<cViewStack>.Instance.GetTopView () != closed;) {
			closed = Singleton<cViewStack>.Instance.GetTopView ();
			Singleton<cViewStack>.Instance.PeekView ();
		}
		Singleton<cErrorHandler>.Instance.connectionError = false;
		Singleton<cErrorHandler>.Instance.deviceError = false;
		Singleton<cErrorHandler>.Instance.retryRequestDelegate = null;
		Singleton<cData>.Instance.GameData.StartGameTicker = false;
		// A failed download leaves the rest of its queue waiting; the queues start over too.
		DestroyImmediate (Singleton<cServerDownloadQueue>.Instance.gameObject);
		DestroyImmediate (Singleton<cWebTexturesDownloadQueue>.Instance.gameObject);
		loadingPhase = kLoading.LOADING_PHASE.None;
		Open ();
	}

	/// <summary>
	/// Going to the background schedules the notifications, as quitting does.
	/// </summary>
	public void GamePaused ()
	{
		if (loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted) {
			Singleton<cLocalNotification>.Instance.ScheduleNotifications ();
		}
	}

	/// <summary>
	/// Back from the background the notifications are cancelled and, once playing, a poll brings
	/// the figures up to date.
	/// </summary>
	public void GameResumed ()
	{
		Singleton<cLocalNotification>.Instance.CancelAllNotifications ();
		if (loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted && !Singleton<cErrorHandler>.Instance.connectionError) {
			Singleton<cGameTick>.Instance.TrigerPoll ();
		}
	}

	public void Close ()
	{
		Singleton<cLoadingView>.Instance.DestoryLoading ();
	}
}
