/*
 * Launches the game against the local test server and checks the HUD it shows, recovery when the
 * first request fails, the back key's quit prompt, the more menu and level info, and what pausing
 * and resuming do to prefs and notifications.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LaunchShowsThePlayersHudFromTheServer ()
	{
		Launch ();
		Assert.Equal ("Aldric", Label ("playerNameLbl"));
		Assert.Equal ("12", Label ("level"));
		Assert.Equal ("15400", Label ("coins"));
		Assert.Equal ("230", Label ("diamonds"));
		Assert.Equal ("38/50", Label ("energy"));
		Assert.Equal ("7/10", Label ("stamina"));
		Assert.True (Singleton<cData>.Instance.GameData.StartGameTicker);
	}

	[Fact]
	public void AFailedFirstRequestOffersReconnectThatGoesOnOnceTheServerAnswers ()
	{
		// A server is started only to obtain a port, then disposed, so the game's first request to
		// that port fails. The scene is made and stepped once before ServerIP is pointed at the
		// closed port.
		StartServer ();
		int port = server.Port;
		server.Dispose ();
		Host.MakeScene ();
		Engine.Step ();
		Singleton<cData>.Instance.GameData.ServerIP = "http://127.0.0.1:" + port + "/";
		Host.Run (2f);
		Assert.NotNull (Find ("ErrorDialog/actionButton"));
		Assert.NotEqual (kLoading.LOADING_PHASE.LoadingCompleted, Singleton<cLoading>.Instance.loadingPhase);

		// A new server on the same port, serving the default data folder, lets the reconnect tap
		// finish loading within 30 seconds.
		server = GameServerHost.Start (port, System.IO.Path.Combine (System.AppContext.BaseDirectory, "data"));
		Do ("tap ErrorDialog/actionButton");
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f));
		Host.Run (1f);
		Assert.Equal ("Aldric", Label ("playerNameLbl"));
	}

	[Fact]
	public void BackKeyAsksToQuitAndCancelKeepsPlaying ()
	{
		Launch ();
		// Every open view is closed first, so that the next escape reaches the quit prompt instead
		// of closing a view.
		while (Singleton<cViewStack>.Instance.IsViewOpen ()) {
			Do ("key escape");
		}
		Do ("key escape");
		Assert.NotNull (Find ("YesNoDialog/noButton"));
		Do ("tap YesNoDialog/noButton");
		Assert.Null (Find ("YesNoDialog/noButton"));
		Assert.False (Application.isQuitRequested);

		Do ("key escape");
		Do ("tap YesNoDialog/yesButton");
		Assert.True (Application.isQuitRequested);
	}

	[Fact]
	public void MoreButtonTogglesTheExtraMenuAndLevelTapShowsInfo ()
	{
		Launch ();
		// The toggle is checked against the starting state, so the test holds whether the extra
		// menu starts shown or hidden.
		GameObject subset = Object.FindObjectOfType<rHUD> ().moreBtnSubset;
		bool before = subset.activeSelf;
		Do ("tap moreBtn");
		Host.Run (1f);
		Assert.NotEqual (before, subset.activeSelf);
		Do ("tap moreBtn");
		Host.Run (1f);
		Assert.Equal (before, subset.activeSelf);

		Do ("tap levelBar");
		Assert.Equal ("Level 12", Label ("hudInfoDialog(Clone)/title"));
	}

	[Fact]
	public void PauseSavesPrefsAndResumeReachesLoading ()
	{
		Launch ();
		// Pausing must reset CurrentHub from 3 to 0 and schedule at least one notification.
		// Resuming must bring the HUD back with the player's name.
		Singleton<cPlayerPrefs>.Instance.CurrentHub = 3;
		Do ("pause");
		Assert.Equal (0, Singleton<cPlayerPrefs>.Instance.CurrentHub);
		Assert.NotEmpty (Prime31.EtceteraAndroid.ScheduledNotifications);
		Do ("resume");
		Assert.Equal ("Aldric", Label ("playerNameLbl"));
	}
}
