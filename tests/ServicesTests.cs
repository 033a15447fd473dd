/*
 * Checks analytics, audio, notifications, error reporting, asset downloads and server polling by
 * launching the game and driving it with host commands. Each check reads what the libraries'
 * static objects recorded, or which requests the test server answered. The constructor empties the
 * recorded collections, so each test starts with no events. LaunchWithNoViewOpen launches, then
 * presses escape until the view stack reports nothing open, which leaves a bare HUD to tap on.
 * When a test needs a different server reply, it edits a copy of the data folder before launch.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using com.adjust.sdk;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The services beside the screens, each through its stand-in or the server stand-in
/// (which keeps the requests it answered).
/// </summary>
public class ServicesTests : GameTest
{

	/// <summary>
	/// xUnit builds a new instance for each test, so clearing here resets the static records
	/// between tests. Without it, a check such as Adjust.TrackedEvents.Single() would also see
	/// events logged by earlier tests.
	/// </summary>
	public ServicesTests ()
	{
		GameAnalytics.Events.Clear ();
		UnityEngine.Analytics.Analytics.sent.Clear ();
		Adjust.TrackedEvents.Clear ();
		MasterAudio.PlayedSounds.Clear ();
		MasterAudio.GroupVolumes.Clear ();
		EtceteraAndroid.ScheduledNotifications.Clear ();
		EtceteraAndroid.CancelledNotifications.Clear ();
		CrittercismAndroid.HandledExceptions.Clear ();
	}

	/// <summary>Launch as GameTest does, then the views that open at start closed.</summary>
	void LaunchWithNoViewOpen (string dataFolder = null)
	{
		Launch (dataFolder);
		// The loop ends only when IsViewOpen turns false, so each escape must close the top view.
		while (Singleton<cViewStack>.Instance.IsViewOpen ()) {
			Do ("key escape");
		}
	}

	[Fact]
	public void LaunchAndHudTapsReachTheAnalyticsServices ()
	{
		LaunchWithNoViewOpen ();
		Assert.Equal ("design gameLaunch", GameAnalytics.Events.First ());
		Assert.Equal ("event:gameLaunch", UnityEngine.Analytics.Analytics.sent.First ());
		Assert.Equal ("ADJUST_EVENT_TOKEN_GAME_LAUNCH", Adjust.TrackedEvents.Single ().eventToken);

		// The tap opens the gem market, which logs its own event (to Adjust too); the tap has no token.
		Do ("tap coinsBtn");
		// TakeLast(2) skips the launch events that are already recorded. The Adjust count of 2 is
		// the launch event plus the gem market's event.
		Assert.Equal (new[] { "design hud:gold:tap", "design gemMarketOpen" }, GameAnalytics.Events.TakeLast (2));
		Assert.Equal (new[] { "event:hud:gold:tap", "event:gemMarketOpen" }, UnityEngine.Analytics.Analytics.sent.TakeLast (2));
		Assert.Equal (2, Adjust.TrackedEvents.Count);
	}

	[Fact]
	public void AGemPurchaseLogsItsBusinessEventWithThePrice ()
	{
		LaunchWithNoViewOpen ();
		// Paid purchases are on only around the two taps. The finally block turns them off even
		// when a tap fails, so the setting does not carry into later tests.
		AppStore.SetPaid (true);
		try {
			Do ("tap diamondsBtn");
			Do ("tap item0");
		} finally {
			AppStore.SetPaid (false);
		}
		Assert.Equal ("Your purchase was successful!", Label ("CommonDialog/messageLabel"));
		// The business event carries the price as 299, while Unity Analytics and Adjust get 2.99
		// for the same product.
		Assert.Contains (GameAnalytics.Events, e => e.StartsWith ("business ") && e.Contains (" com.game.gems100.sale 299 USD "));
		Assert.Contains (UnityEngine.Analytics.Analytics.sent, e => e == "transaction:com.game.gems100.sale:2.99:USD");
		AdjustEvent purchase = Adjust.TrackedEvents.Single (e => e.eventToken == "ADJUST_EVENT_TOKEN_GEM_PURCHASE_SUCCESS");
		Assert.Equal (2.99, purchase.revenue.Value, 2);
	}

	[Fact]
	public void MusicAndSoundsGoToMasterAudioByNameAndTheSettingsMuteThem ()
	{
		LaunchWithNoViewOpen ();
		PlaylistController music = PlaylistController.InstanceByName (kAudio.PLAYLIST_CONTROLLER_BGM);
		Assert.Equal (kAudio.PLAYLIST_ISOMAP, music.CurrentPlaylist);
		Assert.True (music.IsPlaying);
		AppStore.SetPaid (true);
		try {
			Do ("tap diamondsBtn");
			Do ("tap item0");
		} finally {
			AppStore.SetPaid (false);
		}
		Assert.Contains (kAudio.GROUP_COINS, MasterAudio.PlayedSounds);
		// The purchase leaves its confirmation open, so escape is pressed until no view is open
		// and the HUD's more button can be tapped.
		while (Singleton<cViewStack>.Instance.IsViewOpen ()) {
			Do ("key escape");
		}

		Do ("tap moreBtn");
		Do ("tap settingBtn");
		Do ("tap soundFXToggleButton");
		Assert.False (Singleton<cData>.Instance.GameData.IsSfxEnable);
		// Turning sound effects off sets each group's volume to 0; the coin and button-press
		// groups are checked here.
		Assert.Equal (0f, MasterAudio.GroupVolumes [kAudio.GROUP_COINS]);
		Assert.Equal (0f, MasterAudio.GroupVolumes [kAudio.GROUP_BUTTON_PRESS]);
		Do ("tap musicToggleButton");
		Assert.Equal (0f, music.Volume);
		Assert.False (Singleton<cPlayerPrefs>.Instance.IsMusicEnable);

		// A fade asked for while music is off is ignored: the volume stays 0. Turning music back
		// on then sets it to 1, not to the 0.4 the fade asked for.
		Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled (0.4f, 0.2f);
		Assert.Equal (0f, music.Volume);
		Do ("tap musicToggleButton");
		Assert.Equal (1f, music.Volume);
	}

	[Fact]
	public void AFinishedSoundRunsItsCallbackButAStoppedOneDoesNot ()
	{
		// This test runs without launching. Both callbacks add to the same counter, so the final 1
		// shows that the second play never called back after StopSfx.
		int finished = 0;
		Singleton<cAudioUtilities>.Instance.PlaySfxIntroStory (0, () => finished++);
		Assert.Equal (kAudio.GROUP_INTRO_STORY, MasterAudio.PlayedSounds.Single ());
		// Running one second past SoundLength lets the sound end and its callback fire.
		Engine.Run (MasterAudio.SoundLength + 1f);
		Assert.Equal (1, finished);

		Singleton<cAudioUtilities>.Instance.PlaySfxIntroStory (0, () => finished++);
		Singleton<cAudio>.Instance.StopSfx (kAudio.GROUP_INTRO_STORY);
		Engine.Run (MasterAudio.SoundLength + 1f);
		Assert.Equal (1, finished);
	}

	[Fact]
	public void QuitSchedulesTheNotificationsAndTheNextLaunchCancelsThem ()
	{
		// A unique temporary prefs file lets the second launch read back what the first one saved.
		// The finally block deletes the file.
		string prefs = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid ().ToString ("N") + ".json");
		Engine.PrefsPath = prefs;
		try {
			LaunchWithNoViewOpen ();
			Do ("key escape");
			Do ("tap YesNoDialog/yesButton");
			Assert.True (Application.isQuitRequested);

			// Aldric has 7/10 stamina and 38/50 energy: both bars and the eleven reminders.
			Assert.Equal (13, EtceteraAndroid.ScheduledNotifications.Count);
			Assert.Contains (EtceteraAndroid.ScheduledNotifications.Values, n => n.tickerText == "Your stamina is full. Time to battle!" && n.title == "Your kingdom awaits");
			Assert.Contains (EtceteraAndroid.ScheduledNotifications.Values, n => n.tickerText == "Your energy is full. Your quests are waiting!");
			// The day-one reminder is a day away, moved on to 08:00 when that falls in the ten quiet hours.
			Assert.Contains (EtceteraAndroid.ScheduledNotifications.Values, n => n.secondsFromNow >= 86400L && n.secondsFromNow <= 86400L + 10 * 3600);
			int[] ids = EtceteraAndroid.ScheduledNotifications.Keys.ToArray ();

			// A new session: the engine's memory is gone and the prefs are read from the file again.
			Engine.Reset ();
			Engine.PrefsPath = null;
			PlayerPrefs.HasKey ("");
			Engine.PrefsPath = prefs;
			LaunchWithNoViewOpen ();
			Assert.Empty (EtceteraAndroid.ScheduledNotifications);
			// Subset checks that every id scheduled at quit is among the ids the relaunch
			// cancelled. Other cancellations may also be present.
			Assert.Subset (EtceteraAndroid.CancelledNotifications.ToHashSet (), ids.ToHashSet ());
		} finally {
			File.Delete (prefs);
		}
	}

	[Fact]
	public void ANotificationTurnedOffInTheSettingsIsNotScheduled ()
	{
		LaunchWithNoViewOpen ();
		Do ("tap moreBtn");
		Do ("tap settingBtn");
		Do ("tap tabList1");
		Do ("tap staminaToggleButton");
		Do ("tap closeButton");
		// Pause schedules the notifications as quitting does. With the stamina reminder switched
		// off, 12 are scheduled instead of 13, and resume clears them all.
		Do ("pause");

		Assert.Equal (12, EtceteraAndroid.ScheduledNotifications.Count);
		Assert.DoesNotContain (EtceteraAndroid.ScheduledNotifications.Values, n => n.tickerText == "Your stamina is full. Time to battle!");
		Do ("resume");
		Assert.Empty (EtceteraAndroid.ScheduledNotifications);
	}

	[Fact]
	public void AnExceptionWhilePlayingIsSentToTheErrorLogAndCrittercismAndShowsTheCrashDialog ()
	{
		LaunchWithNoViewOpen ();
		try {
			throw new InvalidOperationException ("boom");
		} catch (Exception e) {
			Debug.LogException (e);
		}
		// Running the host for a second lets the logged exception be posted to the server and the
		// error dialog open.
		Host.Run (1f);

		string report = server.To ("/error_log/f").Single ().Body;
		Assert.Contains ("\"log\":\"InvalidOperationException: boom\"", report);
		Assert.Contains ("\"errorType\":\"U_Exception\"", report);
		Assert.Contains ("\"uid\":\"u1001\"", report);
		// The report includes the running test's method name. Using nameof keeps this check in
		// step if the test is renamed.
		Assert.Contains (nameof (AnExceptionWhilePlayingIsSentToTheErrorLogAndCrittercismAndShowsTheCrashDialog), report);
		Assert.Equal ("InvalidOperationException: boom", CrittercismAndroid.HandledExceptions.Single ().Message);
		Assert.Equal ("U_Exception", CrittercismAndroid.Metadata ["ErrorCode"]);
		Assert.Equal ("Something went wrong. Please restart the game.", Label ("ErrorDialog/messageLabel"));
		Assert.False (Singleton<cData>.Instance.GameData.StartGameTicker);

		// After the first report, a second exception and a plain error log send nothing more: the
		// error log still holds a single request.
		Debug.LogException (new InvalidOperationException ("again"));
		Debug.LogError ("not an exception");
		Host.Run (1f);
		Assert.Single (server.To ("/error_log/f"));
		Do ("tap ErrorDialog/actionButton");
		Assert.True (Application.isQuitRequested);
	}

	[Fact]
	public void ADiskFullExceptionAsksToQuitForMemory ()
	{
		LaunchWithNoViewOpen ();
		// An IOException with this message brings up the storage dialog instead of the general
		// crash text, and its button reads Quit.
		Debug.LogException (new IOException ("Disk full"));
		Host.Run (1f);
		Assert.Equal ("Your device is out of storage. Please free some space and restart the game.", Label ("ErrorDialog/messageLabel"));
		Assert.Equal ("Quit", Label ("ErrorDialog/actionButton/actionLabel"));
	}

	[Fact]
	public void LoadingFetchesTheBundlesAndTexturesTheDataNamesInOrder ()
	{
		string data = CopyOfData ();
		string texture = "hud_" + Guid.NewGuid ().ToString ("N") + ".png";
		string start = File.ReadAllText (Path.Combine (data, "gu", "f.json"));
		// The start answer in a data copy gets an extra texture entry next to an existing key. The
		// file name is random, so no file saved by an earlier run can satisfy the checks.
		Answer (data, "gu/f", start.Replace ("\"i3362\": \"https://events.invalid/dragon-hunt\"", "\"i3362\": \"https://events.invalid/dragon-hunt\", \"i3356\": \"" + texture + "\""));
		LaunchWithNoViewOpen (data);
		// The texture is saved under the documents directory. The finally block deletes it so
		// random files do not pile up.
		string saved = GenericHelper.DirectoryPath (Singleton<cData>.Instance.GameData.DocumentsDirectory, texture);
		try {
			Assert.Equal (new [] { "/assets/league_bronze.Android", "/assets/league_silver.Android", "/assets/" + texture },
				server.To ("/assets/").Select (r => r.Path));
			Assert.True (server.Requests.FindIndex (r => r.Path.StartsWith ("/assets/")) > server.Requests.FindIndex (r => r.Path.StartsWith ("/gu/f")));
			mAssetBundleObj bronze = Singleton<cUpdates>.Instance.downloadedBundlesDict ["league_bronze"];
			Assert.NotNull (bronze.Bundle);
			Assert.False (string.IsNullOrEmpty (bronze.AssetId));
			Assert.NotNull (Singleton<cWebTextureUpdates>.Instance.GetWebTexture (texture));
			Assert.StartsWith ("{\"i8\": \"5005\"}", File.ReadAllText (saved));
		} finally {
			File.Delete (saved);
		}
	}

	[Fact]
	public void AFailedDownloadStopsTheLoadingAndReconnectFetchesTheRestAgain ()
	{
		string data = CopyOfData ();
		// Hiding assets.json makes the first bundle request fail. Loading then stops in the
		// download phase with error C-6 and keeps no bundle.
		File.Move (Path.Combine (data, "assets.json"), Path.Combine (data, "assets.bak"));
		StartServer (data);
		Host.MakeScene ();
		Engine.Step ();
		Singleton<cData>.Instance.GameData.ServerIP = server.BaseUrl;
		Host.Run (3f);

		Assert.Equal ("Error code: C-6", Label ("ErrorDialog/errorCodeLabel"));
		Assert.Equal (kLoading.LOADING_PHASE.DownloadAssets, Singleton<cLoading>.Instance.loadingPhase);
		Assert.Equal (new [] { "/assets/league_bronze.Android" }, server.To ("/assets/").Select (r => r.Path));
		Assert.Empty (Singleton<cUpdates>.Instance.downloadedBundlesDict);

		// The file is restored before the reconnect tap, so the second attempt can fetch both
		// bundles. RunUntil waits up to 30 seconds for loading to complete.
		File.Move (Path.Combine (data, "assets.bak"), Path.Combine (data, "assets.json"));
		Do ("tap ErrorDialog/actionButton");
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f));
		Assert.Equal (new [] { "league_bronze", "league_silver" }, Singleton<cUpdates>.Instance.downloadedBundlesDict.Keys.OrderBy (k => k));
	}

	[Fact]
	public void HousekeepingPostsThePlayersIdOnceTheGameStarts ()
	{
		LaunchWithNoViewOpen ();
		var housekeeping = server.To ("/hk/f/HKQ/").Single ();
		Assert.Equal ("POST", housekeeping.Method);
		Assert.Equal ("uid=u1001", housekeeping.Body);
		// The path ends with the session id followed by its own last segment, so this checks only
		// that the id sits just before that final segment.
		Assert.EndsWith ("/" + Singleton<cData>.Instance.GameData.SessionId + "/" + housekeeping.Path.Split ('/').Last (), housekeeping.Path);
	}

	[Fact]
	public void EveryPollIntervalThePollAnswerUpdatesTheFiguresAndNews ()
	{
		string data = CopyOfData ();
		LaunchWithNoViewOpen (data);
		Assert.Single (server.To ("/poll/f/u1001/"));
		// The poll answer is changed after the first poll, so only the next poll brings the coin
		// figure 20150.
		Change (data, "poll/f", poll => poll ["i4"] = new JsonObject { ["i22"] = 20150 });

		// Five seconds short of ServerPollInterval, no second poll has been made and coins still
		// show 15400. Six more seconds pass the interval, and the new figure appears.
		Engine.Run (Singleton<cData>.Instance.GameData.ServerPollInterval - 5);
		Assert.Single (server.To ("/poll/f/u1001/"));
		Assert.Equal ("15400", Label ("coins"));
		Engine.Run (6f);
		Assert.Equal (2, server.To ("/poll/f/u1001/").Count);
		Assert.Equal ("20150", Label ("coins"));
		Assert.NotNull (Singleton<cData>.Instance.PlayerData.News);
	}

	[Fact]
	public void ResumingPollsAtOnce ()
	{
		LaunchWithNoViewOpen ();
		int polls = server.To ("/poll/f/").Count;
		Do ("pause");
		Do ("resume");
		// Pause and resume together add exactly one poll to those made during launch.
		Assert.Equal (polls + 1, server.To ("/poll/f/").Count);
	}
}
