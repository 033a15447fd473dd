/*
 * Drives the cServer request queue against a locally started server on a temporary data folder,
 * then checks what reaches the server and which dialogs appear. Each server test calls
 * StartRecordedServer first, which fills the folder with canned answers, starts the server and
 * points the game's ServerIP and SessionId at it; AssertSigned then checks the path shape and MD5
 * signature of a recorded request. The other tests open cYesNoDialog, cCommonDialog and
 * cErrorDialog directly or through a launched game, and check their localized texts, their
 * callbacks and the order in which the back key closes views.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The request queue of cServer against the server stand-in, and the dialogs.
/// </summary>
public class CoreTests : GameTest
{
	/// <summary>
	/// Folder of the current test's answers, kept so that a test can replace an answer partway
	/// through, as the retry test does.
	/// </summary>
	string dataFolder;

	/// <summary>The server stand-in on a private data folder.</summary>
	void StartRecordedServer (params (string command, string answer)[] files)
	{
		// A new GUID for each call keeps each test's answers apart in the shared temp directory.
		dataFolder = Path.Combine (Path.GetTempPath (), "coredata-" + Guid.NewGuid ().ToString ("N"));
		foreach (var file in files) {
			Answer (dataFolder, file.command, file.answer);
		}
		StartServer (dataFolder);
		// Set after the server starts, since BaseUrl comes from it; "s-42" is the session
		// AssertSigned expects as the next-to-last path segment.
		Singleton<cData>.Instance.GameData.ServerIP = server.BaseUrl;
		Singleton<cData>.Instance.GameData.SessionId = "s-42";
	}

	/// <summary>
	/// A path as cServerHelper makes it: the command, the queue, the request id, the session and last
	/// the md5 of the salt, the url before it without its slashes and the posted text.
	/// </summary>
	void AssertSigned (GameServerHost.RunningServer.Request request, string command, string posted)
	{
		Assert.StartsWith ("/" + command + "/URQ/", request.Path);
		string[] parts = request.Path.Split ('/');
		Assert.Equal ("s-42", parts [parts.Length - 2]);
		// The signed text is the full URL up to the hash segment: for the path
		// /q/get/u7/URQ/9/s-42/<hash> it is the base URL without its trailing slash, followed by
		// /q/get/u7/URQ/9/s-42.
		string signed = server.BaseUrl.TrimEnd ('/') + request.Path.Substring (0, request.Path.LastIndexOf ('/'));
		// Slashes are removed only from the URL, after which the salt goes in front and the posted
		// text follows; the posted text keeps its own characters, so a form is hashed in its
		// unencoded form.
		byte[] hash = MD5.HashData (Encoding.UTF8.GetBytes (GameServerHost.SignatureSalt + signed.Replace ("/", "") + posted));
		Assert.Equal (Convert.ToHexString (hash).ToLowerInvariant (), parts [parts.Length - 1]);
	}

	[Fact]
	public void GetPostAndJsonRequestsGoOneAfterAnotherSignedWithTheSession ()
	{
		// Each command's answer has a distinct v, so the order of the callbacks shows the order in
		// which the answers were handled.
		StartRecordedServer (("q/get", "{\"i8\":\"5005\",\"v\":\"got\"}"), ("q/post", "{\"i8\":\"5005\",\"v\":\"posted\"}"), ("q/json", "{\"i8\":\"5005\",\"v\":\"json\"}"));
		List<string> answers = new List<string> ();
		int requestsWhenFirstAnswered = 0;
		cServer queue = Singleton<cServer>.Instance;
		queue.SendGetRequest ("q/get/u7", d => {
			answers.Add ((string)d ["v"]);
			// Recorded inside the first callback: a count of 1 shows that the second request had
			// not been sent yet, so the queue sends one request at a time.
			requestsWhenFirstAnswered = server.Requests.Count;
		});
		queue.SendPostRequest ("q/post", new Dictionary<string, string> { { "name", "Al Bo" }, { "n", "3" } }, d => answers.Add ((string)d ["v"]), null);
		queue.SendJsonRequest ("q/json", "{\"k\":1}", d => answers.Add ((string)d ["v"]), null);

		Assert.True (Engine.RunUntil (() => answers.Count == 3, 10f));
		Assert.Equal (new [] { "got", "posted", "json" }, answers);
		Assert.Equal (1, requestsWhenFirstAnswered);
		Assert.Empty (queue.serverRequestQueue);

		List<GameServerHost.RunningServer.Request> sent = server.Requests;
		Assert.Equal (new [] { "GET", "POST", "POST" }, sent.Select (r => r.Method));
		AssertSigned (sent [0], "q/get/u7", "");
		// The signature covers the unencoded form text "name=Al Bo&n=3", while the body sent has
		// its space encoded as "+".
		AssertSigned (sent [1], "q/post", "name=Al Bo&n=3");
		Assert.Equal ("name=Al+Bo&n=3", sent [1].Body);
		// A JSON request is also sent as POST, and its raw JSON body is what gets signed.
		AssertSigned (sent [2], "q/json", "{\"k\":1}");
		Assert.Equal ("{\"k\":1}", sent [2].Body);
	}

	[Fact]
	public void ABadSignatureShowsTheServerErrorDropsTheQueueAndIsLogged ()
	{
		// The first answer has text after its JSON, which the asserts below show is rejected as a
		// hash error; the second answer is valid but must never be requested.
		StartRecordedServer (("q/one", "{\"i8\":\"5005\"}signature=0123abcd"), ("q/two", "{\"i8\":\"5005\"}"));
		bool called = false;
		Singleton<cServer>.Instance.SendGetRequest ("q/one", d => called = true);
		Singleton<cServer>.Instance.SendGetRequest ("q/two", d => called = true);
		Host.Run (1f);

		// Neither callback runs: the rejected answer's callback is skipped, and the request queued
		// behind it is dropped unsent.
		Assert.False (called);
		Assert.Equal ("Oops!", Label ("ErrorDialog/titleLabel"));
		Assert.Equal ("The server sent an answer the game could not read.", Label ("ErrorDialog/messageLabel"));
		Assert.Equal ("Error code: C-1", Label ("ErrorDialog/errorCodeLabel"));
		Assert.Equal ("Reconnect", Label ("ErrorDialog/actionButton/actionLabel"));
		Assert.Empty (Singleton<cServer>.Instance.serverRequestQueue);
		Assert.Empty (server.To ("/q/two"));
		// The failure is reported to error_log/f with the error type in the body.
		Assert.Contains ("\"errorType\":\"C_HashError\"", server.To ("/error_log/f").Single ().Body);

		// While the error flag is still set, new requests are not sent either.
		Singleton<cServer>.Instance.SendGetRequest ("q/two", d => called = true);
		Host.Run (1f);
		Assert.Empty (server.To ("/q/two"));
	}

	[Fact]
	public void AFailedAnswerShowsTheDialogOfItsCode ()
	{
		// E-3 maps to a fixed localized message, while an answer with s2 "5023" carries its own
		// message in s3 and its action in s6.
		StartRecordedServer (("q/lost", "{\"i8\":\"5003\",\"s2\":\"E-3\"}"), ("q/smart", "{\"i8\":\"5003\",\"s2\":\"5023\",\"s3\":\"Come back tomorrow.\",\"s6\":\"continue\"}"));
		Singleton<cServer>.Instance.SendGetRequest ("q/lost", d => { });
		Host.Run (1f);
		Assert.Equal ("This player could not be found.", Label ("ErrorDialog/messageLabel"));
		Assert.Equal ("Error code: E-3", Label ("ErrorDialog/errorCodeLabel"));

		// Without clearing this flag, the next request would not be sent, as the bad-signature
		// test shows.
		Singleton<cErrorHandler>.Instance.connectionError = false; // as the dialog's Reconnect does
		Singleton<cServer>.Instance.SendGetRequest ("q/smart", d => { });
		Host.Run (1f);
		Assert.Equal ("Come back tomorrow.", Label ("ErrorDialog/messageLabel"));
		Assert.Equal ("OK", Label ("ErrorDialog/actionButton/actionLabel"));
		// OK on this dialog only closes it; the loading phase stays None, so nothing is reloaded.
		Do ("tap ErrorDialog/actionButton");
		Assert.Null (Find ("ErrorDialog"));
		Assert.Equal (kLoading.LOADING_PHASE.None, Singleton<cLoading>.Instance.loadingPhase);
	}

	[Fact]
	public void ARetryRequestKeepsTheQueueAndRetrySendsItAgain ()
	{
		StartRecordedServer (("q/busy", "{\"i8\":\"5003\",\"s2\":\"E-178\"}"), ("q/next", "{\"i8\":\"5005\",\"v\":\"next\"}"));
		List<string> answers = new List<string> ();
		// Sent as REQUEST_TYPE.RA with the flag true, which the asserts show keeps the request
		// queued when its answer is E-178.
		Singleton<cServer>.Instance.SendGetRequest ("q/busy", d => answers.Add ((string)d ["v"]), null, kServer.REQUEST_TYPE.RA, true);
		Singleton<cServer>.Instance.SendGetRequest ("q/next", d => answers.Add ((string)d ["v"]));
		Host.Run (1f);

		Assert.Empty (answers);
		Assert.Equal ("Your last request is still being processed.", Label ("ErrorDialog/messageLabel"));
		Assert.Equal ("Retry", Label ("ErrorDialog/actionButton/actionLabel"));
		// Both the failed request and the one behind it stay queued, unlike after a hash error,
		// which drops the queue.
		Assert.Equal (2, Singleton<cServer>.Instance.serverRequestQueue.Count);

		// The answer file is replaced before Retry so that the resent request succeeds.
		Answer (dataFolder, "q/busy", "{\"i8\":\"5005\",\"v\":\"busy\"}");
		Do ("tap ErrorDialog/actionButton");
		Assert.True (Engine.RunUntil (() => answers.Count == 2, 10f));
		Assert.Equal (new [] { "busy", "next" }, answers);
		List<GameServerHost.RunningServer.Request> busy = server.To ("/q/busy");
		Assert.Equal (2, busy.Count);
		// Retry resends the same path, request id and signature included, rather than building a
		// new one.
		Assert.Equal (busy [0].Path, busy [1].Path);
		Assert.Null (Find ("ErrorDialog"));
	}

	[Fact]
	public void MaintenanceShowsItsDialogUnloggedAndReconnectLoadsOnceTheServerIsBack ()
	{
		string data = CopyOfData ();
		string start = File.ReadAllText (Path.Combine (data, "gu", "f.json"));
		// The first launch request, gu/f, fails with E-187; its original answer is kept in start
		// so it can be restored later.
		Answer (data, "gu/f", "{\"i8\":\"5003\",\"s2\":\"E-187\"}");
		StartServer (data);
		Host.MakeScene ();
		Engine.Step ();
		// ServerIP is set after the new scene's first step and before the scene runs, so its
		// requests go to this server.
		Singleton<cData>.Instance.GameData.ServerIP = server.BaseUrl;
		Host.Run (2f);

		Assert.Equal ("Maintenance", Label ("ErrorDialog/titleLabel"));
		Assert.Equal ("The servers are down for maintenance. Please try again later.", Label ("ErrorDialog/messageLabel"));
		Assert.Equal ("Reconnect", Label ("ErrorDialog/actionButton/actionLabel"));
		// Unlike the hash error, this failure writes nothing to error_log.
		Assert.Empty (server.To ("/error_log"));

		Answer (data, "gu/f", start);
		Do ("tap ErrorDialog/actionButton");
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f));
		// Two gu/f requests: the one that failed and the one Reconnect sent.
		Assert.Equal (2, server.To ("/gu/f").Count);
	}

	[Fact]
	public void YesNoDialogShowsItsKeysTextsAndCallsTheTappedButtonsCallback ()
	{
		Singleton<cLocale>.Instance.Initialize ();
		string answer = null;
		// The texts are locale keys, so cLocale must be initialized first; the final true and 25
		// show the cost group on the yes button with 25 in it.
		Singleton<cYesNoDialog>.Instance.Show ("KEY_CONFIRMATION", "KEY_QUIT_CONFIRMATION", "KEY_OK", "KEY_CANCEL", () => answer = "yes", () => answer = "no", true, 25);
		Assert.Equal ("Confirmation", Label ("YesNoDialog/titleLabel"));
		Assert.Equal ("Do you want to quit the game?", Label ("YesNoDialog/messageLabel"));
		Assert.Equal ("OK", Label ("YesNoDialog/yesButton/yesLabel"));
		Assert.Equal ("Cancel", Label ("YesNoDialog/noButton/noLabel"));
		Assert.Equal ("25", Label ("YesNoDialog/yesButton/costGroup/costLabel"));
		Do ("tap YesNoDialog/yesButton");
		Assert.Equal ("yes", answer);
		Assert.Null (Find ("YesNoDialog"));

		Singleton<cYesNoDialog>.Instance.Show ("KEY_CONFIRMATION", "KEY_QUIT_CONFIRMATION", "KEY_OK", "KEY_CANCEL", () => answer = "yes", () => answer = "no", false);
		// With false, the cost group is not found at all.
		Assert.Null (Find ("YesNoDialog/yesButton/costGroup"));
		Do ("tap YesNoDialog/noButton");
		Assert.Equal ("no", answer);
		Assert.False (Singleton<cViewStack>.Instance.IsViewOpen ());
	}

	[Fact]
	public void CommonDialogShowsItsKeysTextsAndOkCallsBack ()
	{
		Singleton<cLocale>.Instance.Initialize ();
		bool closed = false;
		Singleton<cCommonDialog>.Instance.Show ("KEY_OOPS", "KEY_USER_NOT_FOUND_MESSAGE", cCommonDialog.dialogButtonType.Ok, () => closed = true);
		Assert.Equal ("Oops!", Label ("CommonDialog/titleLabel"));
		Assert.Equal ("This player could not be found.", Label ("CommonDialog/messageLabel"));
		Assert.Equal ("OK", Label ("CommonDialog/okButton/okLabel"));
		Do ("tap CommonDialog/okButton");
		Assert.True (closed);
		Assert.Null (Find ("CommonDialog"));
	}

	[Fact]
	public void BackKeyClosesTheTopViewFirstAndNotUnderAnErrorDialog ()
	{
		Launch ();
		// The launch can open views of its own, so escape is pressed until none is open, leaving
		// settings as the only view once it is opened.
		while (Singleton<cViewStack>.Instance.IsViewOpen ()) {
			Do ("key escape");
		}
		Do ("tap moreBtn");
		Do ("tap settingBtn");
		GameObject settings = Singleton<cViewStack>.Instance.GetTopView ();
		Assert.NotNull (settings);
		string answer = null;
		Singleton<cYesNoDialog>.Instance.Show ("KEY_CONFIRMATION", "KEY_QUIT_CONFIRMATION", "KEY_OK", "KEY_CANCEL", () => answer = "yes", () => answer = "no", false);
		Assert.Equal ("YesNoDialog", Singleton<cViewStack>.Instance.GetTopView ().name);

		// An error dialog on top takes the back key: escape leaves the yes/no dialog in place
		// until the error dialog's button closes it.
		Singleton<cErrorDialog>.Instance.ShowSmartError (cErrorDialog.Action.Ok, "Hold on");
		Do ("key escape");
		Assert.NotNull (Find ("YesNoDialog"));
		Do ("tap ErrorDialog/actionButton");

		// Escape on the yes/no dialog runs its no callback and closes it, uncovering settings; the
		// next escape closes settings.
		Do ("key escape");
		Assert.Equal ("no", answer);
		Assert.Null (Find ("YesNoDialog"));
		Assert.Same (settings, Singleton<cViewStack>.Instance.GetTopView ());
		Do ("key escape");
		Assert.False (Singleton<cViewStack>.Instance.IsViewOpen ());
		Assert.Null (Find (settings.name));
	}
}
