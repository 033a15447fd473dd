/*
 * Drives the chat panel, the context menu on a player's message, the inbox and the feedback
 * buttons against the local server's chat and inbox answers, reading back message cells, labels
 * and the chat reference's fields. Data is prepared on a copy before Launch, through Answer,
 * Change, SetPlayer or a direct rewrite of a JSON answer file. Some tests rewrite a file again
 * mid-test so that a later poll or send reads the new answer. DataWithAlliance puts the player in
 * an alliance as leader or member. TapMessageOf opens the panel when it is closed and clicks one
 * player's message cell, so tests can start from either state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The chat panel (eChat, cChat, cChatView, cChatService, cServerChatQueue) and its context menu,
/// the inbox (cInbox) and the player feedback (cUserFeedback and the help desk).
/// </summary>
public class ChatTests : GameTest
{
	static string Text (string path)
	{
		// Asserting the object first makes a missing path fail with that path, not with a null
		// reference on GetComponent.
		GameObject go = Find (path);
		Assert.True (go != null, "no object at " + path);
		return go.GetComponent<Text> ().text;
	}

	/// <summary>The texts of the cells in the panel's message list.</summary>
	static List<string> Messages ()
	{
		// GetComponentsInChildren skips inactive cells by default and returns them in hierarchy
		// order, so hidden messages are not counted.
		return Find ("chatRef/messageList").GetComponentsInChildren<MessageCell> ().Select (c => c.message.text).ToList ();
	}

	static rChat ChatRef {
		// Looked up with FindObjectOfType on every access, so each use finds the rChat present at
		// that moment, such as after a reload.
		get { return Object.FindObjectOfType<rChat> (); }
	}

	/// <summary>The player Aldric as the leader of Silver Hawks, or as a member of Iron Wolves, as the server's alliance data has him.</summary>
	internal static string DataWithAlliance (bool leader = false)
	{
		string data = CopyOfData ();
		// Both branches set the same four player fields and differ only in their values, so the
		// role depends on the flag alone.
		if (leader) {
			SetPlayer (data, ("i451", "201"), ("i452", "Silver Hawks"), ("i484", 1), ("i3457", 3));
		} else {
			SetPlayer (data, ("i451", "101"), ("i452", "Iron Wolves"), ("i484", 3), ("i3457", 2));
		}
		return data;
	}

	[Fact]
	public void PanelOpensOnTheGlobalChannelWithTheServersMessagesAndSlidesClosed ()
	{
		Launch ();
		Do ("tap sliderButton");
		Assert.Equal (ChatPanelState.Open, Singleton<cChat>.Instance.chatPanelState);
		// The animator's Open integer reads 2 while the panel is open and 1 after it slides
		// closed.
		Assert.Equal (2, ChatRef.chatPanelAnimator.GetInteger ("Open"));
		List<string> messages = Messages ();
		Assert.Contains ("Anyone up for a raid tonight?", messages);
		Assert.Contains ("Night Watch is looking for members.", messages);
		// The alliance message isn't on the global channel, so it is absent here.
		Assert.DoesNotContain ("Supplies sent to everyone today.", messages);

		Do ("tap sliderButton");
		Assert.Equal (ChatPanelState.Closed, Singleton<cChat>.Instance.chatPanelState);
		Assert.Equal (1, ChatRef.chatPanelAnimator.GetInteger ("Open"));
		// The closed panel's single line shows one message as the sender's name, a colon and the
		// text.
		Assert.Equal ("DeathStroke: Night Watch is looking for members.", Text ("chatRef/chatText"));
	}

	[Fact]
	public void TypingAndSendShowsTheMessageAsThePlayers ()
	{
		Launch ();
		Do ("tap sliderButton");
		Do ("type messageInputField Hello realm");
		Do ("tap sendButton");
		Host.Run (1f);
		UserCell mine = Find ("chatRef/messageList").GetComponentsInChildren<UserCell> ().Last ();
		Assert.Equal ("Hello realm", mine.message.text);
		Assert.Equal ("You", mine.username.text);
		// Sending also clears the input field.
		Assert.Equal ("", ChatRef.messageInputField.text);
	}

	[Fact]
	public void AnEmptyMessageIsNotSent ()
	{
		Launch ();
		Do ("tap sliderButton");
		int before = Messages ().Count;
		// The typed text is only spaces, and the list count stays the same, so whitespace-only
		// input is not sent.
		Do ("type messageInputField    ");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Equal (before, Messages ().Count);
	}

	[Fact]
	public void AfterAFailedSendAndReconnectTheNextMessageIsTheOneShown ()
	{
		string data = CopyOfData ();
		string file = Path.Combine (data, "chat", "set_message.json");
		// The set_message answer is replaced with a failing one, so the first message never
		// reaches the list.
		File.WriteAllText (file, "{\"i8\": \"5003\", \"s2\": \"E-500\"}");
		Launch (data);
		Do ("tap sliderButton");
		Do ("type messageInputField First words");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.DoesNotContain ("First words", Messages ());

		// The file is switched to an answer that works before the error dialog's action button is
		// tapped, so the reload and the next send read it.
		File.WriteAllText (file, "{\"i8\": \"5005\"}");
		Do ("tap ErrorDialog/actionButton");
		// The reload is done when the loading phase reaches LoadingCompleted; up to 30 s are
		// allowed.
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f));
		Host.Run (1f);
		// The reload may leave the panel closed, so it is opened only if it isn't already open.
		if (Singleton<cChat>.Instance.chatPanelState != ChatPanelState.Open) {
			Do ("tap sliderButton");
		}
		Do ("type messageInputField Second words");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Contains ("Second words", Messages ());
		// The failed message is not sent again: only the second one appears.
		Assert.DoesNotContain ("First words", Messages ());
	}

	[Fact]
	public void NewMessagesArriveWithThePoll ()
	{
		string data = CopyOfData ();
		Launch (data);
		Do ("tap sliderButton");
		Assert.DoesNotContain ("Who wants to trade?", Messages ());

		string file = Path.Combine (data, "chat", "get_messages.json");
		// The new message is spliced in at the start of the i372 array by a plain text replace,
		// which depends on the file holding exactly that key text.
		File.WriteAllText (file, File.ReadAllText (file).Replace ("\"i372\": [", "\"i372\": [{\"i780\": \"chat_9\", \"i31\": \"Chachu\", \"i452\": \"\", \"i3457\": 0, \"i28\": 34, \"i3290\": 0, \"i371\": \"Who wants to trade?\", \"i3461\": 1, \"i59\": 1765599400.0},"));
		// Seven seconds of frames let a poll read the changed file. Single with a value requires
		// the message exactly once, not once per poll.
		Host.Run (7f);
		Assert.Single (Messages (), "Who wants to trade?");
	}

	[Fact]
	public void ThePollResumesWhenTheConnectionComesBack ()
	{
		string data = CopyOfData ();
		Launch (data);
		Do ("tap sliderButton");
		// Six seconds pass without a connection before it returns, and the file changes only
		// afterwards, so the message can only arrive through a poll made after reconnecting.
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Run (6f);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		string file = Path.Combine (data, "chat", "get_messages.json");
		File.WriteAllText (file, File.ReadAllText (file).Replace ("\"i372\": [", "\"i372\": [{\"i780\": \"chat_9\", \"i31\": \"Chachu\", \"i452\": \"\", \"i3457\": 0, \"i28\": 34, \"i3290\": 0, \"i371\": \"Who wants to trade?\", \"i3461\": 1, \"i59\": 1765599400.0},"));
		Host.Run (7f);
		Assert.Contains ("Who wants to trade?", Messages ());
	}

	[Fact]
	public void MessagesFromPlayersWithoutALeagueAreShownOnBothChannels ()
	{
		// One global message (index 2 of i372) and one alliance message (index 0 of i534) get
		// i3461 set to 0. Both are then still expected on their own channels.
		Launch (Change (DataWithAlliance (), "chat/get_messages", m => {
			m ["i372"] [2] ["i3461"] = 0;
			m ["i534"] [0] ["i3461"] = 0;
		}));
		Do ("tap sliderButton");
		Assert.Contains ("Anyone up for a raid tonight?", Messages ());
		Do ("tap allianceTab");
		Assert.Contains ("Supplies sent to everyone today.", Messages ());
	}

	[Fact]
	public void TheAllianceButtonSwitchesToTheAllianceChannel ()
	{
		Launch (DataWithAlliance ());
		Do ("tap sliderButton");
		Do ("tap allianceTab");
		List<string> messages = Messages ();
		Assert.Contains ("Supplies sent to everyone today.", messages);
		Assert.DoesNotContain ("Anyone up for a raid tonight?", messages);
		// With an alliance, the input stays usable on the alliance channel.
		Assert.True (ChatRef.messageInputField.interactable);

		Do ("type messageInputField Ready for war");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Equal ("Ready for war", Find ("chatRef/messageList").GetComponentsInChildren<AllianceUserCell> ().Last ().message.text);

		Do ("tap globalTab");
		Assert.Contains ("Anyone up for a raid tonight?", Messages ());
		// The message sent on the alliance channel became an AllianceUserCell and is not listed
		// after switching back to global.
		Assert.DoesNotContain ("Ready for war", Messages ());
	}

	[Fact]
	public void UnreadAllianceMessagesShowOnTheClosedPanelUntilTheAllianceChannelIsSeen ()
	{
		Launch (DataWithAlliance ());
		// The fixture's one unread alliance message shows as 1 on the closed panel.
		Assert.True (ChatRef.chatNotification.activeSelf);
		Assert.Equal ("1", ChatRef.chatTextNotification.text);

		Do ("tap sliderButton");
		// Opening the panel leaves the notice on; viewing the alliance channel is what clears it.
		Assert.True (ChatRef.chatNotification.activeSelf);
		Do ("tap allianceTab");
		Assert.False (ChatRef.chatNotification.activeSelf);
		Do ("tap sliderButton");
		Host.Run (6f);
		// After closing and six seconds of polling the notice stays off, so messages already seen
		// are not counted again.
		Assert.False (ChatRef.chatNotification.activeSelf);
	}

	[Fact]
	public void WithoutAnAllianceTheAllianceChannelAsksToJoinOne ()
	{
		Launch ();
		Do ("tap sliderButton");
		Do ("tap allianceTab");
		Assert.Empty (Messages ());
		// Without an alliance the channel is empty, shows the join notice and disables the input.
		Assert.True (ChatRef.allianceNotJoined.activeSelf);
		Assert.False (ChatRef.messageInputField.interactable);

		Do ("tap joinAllianceButton");
		Assert.True (Singleton<cAllianceManager>.Instance.IsOpen);
	}

	[Fact]
	public void ABanFromTheServerLocksTheGlobalInputUntilItEnds ()
	{
		string data = CopyOfData ();
		Answer (data, "chat/set_message", "{\"i8\": \"5005\", \"i449\": 3}");
		Launch (data);
		Do ("tap sliderButton");
		int before = Messages ().Count;
		Do ("type messageInputField You are all cowards");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Equal (before, Messages ().Count);
		// The banned message isn't added, the input locks and the ban timer cell opens.
		Assert.False (ChatRef.messageInputField.interactable);
		Assert.True (ChatRef.banTimerCell.IsOpen);

		// After four more seconds the lock has ended: the input is usable again and the timer cell
		// is closed.
		Host.Run (4f);
		Assert.True (ChatRef.messageInputField.interactable);
		Assert.False (ChatRef.banTimerCell.IsOpen);
	}

	[Fact]
	public void AMessageTheServerTakesForSpamIsNotShown ()
	{
		string data = CopyOfData ();
		Answer (data, "chat/set_message", "{\"i8\": \"5005\", \"i368\": \"5002\"}");
		Launch (data);
		Do ("tap sliderButton");
		Do ("type messageInputField Buy gems cheap");
		Do ("tap sendButton");
		Host.Run (0.5f);
		// Half a second after sending, the message is absent and an info cell is open instead.
		Assert.DoesNotContain ("Buy gems cheap", Messages ());
		Assert.True (ChatRef.basicInfoCellController.IsOpen);
	}

	#region Context menu
	/// <summary>Opens the panel and taps the message of the given player (what the host's tap does on its button).</summary>
	static void TapMessageOf (string username)
	{
		// Opened only when closed, because sliderButton toggles the panel and a second tap would
		// close it.
		if (Singleton<cChat>.Instance.chatPanelState != ChatPanelState.Open) {
			Do ("tap sliderButton");
		}
		// First throws when no cell has that name, so the test fails at the lookup.
		UserCell cell = Find ("chatRef/messageList").GetComponentsInChildren<UserCell> ().First (c => c.username.text == username);
		cell.button.SendMessage ("OnClick");
		Host.Run (0.5f);
	}

	[Fact]
	public void TappingAPlayersMessageOpensTheMenuOnThatPlayer ()
	{
		Launch ();
		TapMessageOf ("Rowan");
		ChatContextMenu menu = ChatRef.contextMenu;
		Assert.True (menu.gameObject.activeSelf);
		Assert.Equal ("Rowan", menu.username.text);
		Assert.Equal ("45", menu.level.text);
		rContextMenu buttons = menu.GetComponent<rContextMenu> ();
		// On the global channel the menu offers ignore and report but not supply.
		Assert.True (buttons.ignoreButton.activeSelf);
		Assert.True (buttons.reportButton.activeSelf);
		Assert.False (buttons.supplyButton.activeSelf);
	}

	[Fact]
	public void ThePlayersOwnMessageOpensNoMenu ()
	{
		Launch ();
		Do ("tap sliderButton");
		Do ("type messageInputField Hello realm");
		Do ("tap sendButton");
		Host.Run (1f);
		TapMessageOf ("You");
		// The player's own cell is labelled You, and tapping it leaves the menu hidden.
		Assert.False (ChatRef.contextMenu.gameObject.activeSelf);
	}

	[Fact]
	public void ScoutVisitsThePlayersTown ()
	{
		Launch ();
		TapMessageOf ("Rowan");
		Do ("tap scoutButton");
		// Scouting enters spy mode within 10 s and closes both the panel and the menu.
		Assert.True (Engine.RunUntil (() => Singleton<cData>.Instance.GameData.IsSpyMode, 10f));
		Assert.Equal (ChatPanelState.Closed, Singleton<cChat>.Instance.chatPanelState);
		Assert.False (ChatRef.contextMenu.gameObject.activeSelf);
	}

	[Fact]
	public void MessageOpensTheMessageFormToThePlayer ()
	{
		Launch ();
		TapMessageOf ("JohnSnow");
		Do ("tap messageButton");
		// The form opens with the player's name already in its to field.
		Assert.Equal ("JohnSnow", Find ("SendAllianceMessage(Clone)/to").GetComponent<UIInput> ().value);

		Do ("type SendAllianceMessage(Clone)/body Thanks for the help");
		Do ("tap SendAllianceMessage(Clone)/sendBtn");
		Host.Run (1f);
		// Once the message is sent, the form is gone and a dialog confirms it.
		Assert.Null (Find ("SendAllianceMessage(Clone)/to"));
		Assert.Equal ("Your message has been sent.", Label ("CommonDialog/messageLabel"));
	}

	[Fact]
	public void SendGiftSendsAGiftToThePlayer ()
	{
		Launch ();
		int sent = Singleton<cData>.Instance.PlayerData.SendGiftCount;
		TapMessageOf ("Rowan");
		Do ("tap sendGiftButton");
		Host.Run (1f);
		// The gift count goes up by exactly one from the value read before the tap.
		Assert.Equal (sent + 1, Singleton<cData>.Instance.PlayerData.SendGiftCount);
		Assert.Equal ("Your gift has been sent to Rowan.", Label ("CommonDialog/messageLabel"));
	}

	[Fact]
	public void SupplyOnTheAllianceChannelSendsSuppliesToTheMember ()
	{
		Launch (DataWithAlliance (true));
		int sent = Singleton<cData>.Instance.PlayerData.SuppliesSentCount;
		Do ("tap sliderButton");
		Do ("tap allianceTab");
		Find ("chatRef/messageList").GetComponentsInChildren<AllianceUserCell> ().First ().button.SendMessage ("OnClick");
		rContextMenu buttons = ChatRef.contextMenu.GetComponent<rContextMenu> ();
		// With the leader's data on the alliance channel, the menu shows supply alone and hides
		// ignore and report.
		Assert.True (buttons.supplyButton.activeSelf);
		Assert.False (buttons.ignoreButton.activeSelf);
		Assert.False (buttons.reportButton.activeSelf);

		Do ("tap supplyButton");
		Host.Run (1f);
		// The supplies count goes up by one after a second of frames.
		Assert.Equal (sent + 1, Singleton<cData>.Instance.PlayerData.SuppliesSentCount);
	}

	[Fact]
	public void IgnoreAsksThenHidesThePlayersMessages ()
	{
		Launch ();
		TapMessageOf ("Rowan");
		Do ("tap ignoreButton");
		// Ignore first shows an info cell naming the player, while the messages are still listed.
		Assert.True (ChatRef.basicInfoCellController.IsOpen);
		Assert.Contains ("Rowan", ChatRef.basicInfoCellController.cell.Message.text);
		Assert.Contains ("Anyone up for a raid tonight?", Messages ());

		// Two seconds later the player is ignored and only that player's message leaves the list;
		// other messages stay.
		Host.Run (2f);
		Assert.True (Singleton<cData>.Instance.GameData.IsPlayerIgnored ("Rowan"));
		Assert.DoesNotContain ("Anyone up for a raid tonight?", Messages ());
		Assert.Contains ("Thanks for the gift!", Messages ());
	}

	[Fact]
	public void ReportAsksThenReportsThePlayer ()
	{
		Launch ();
		TapMessageOf ("DeathStroke");
		Do ("tap reportButton");
		// Report opens a confirmation cell naming the player.
		Assert.True (ChatRef.actionCellController.IsOpen);
		Assert.Contains ("DeathStroke", ChatRef.actionCellController.cell.Message.text);

		Do ("tap actionCellController/cell/yesButton");
		Host.Run (0.5f);
		Assert.False (ChatRef.actionCellController.IsOpen);
		// Yes closes the confirmation, and an info cell shows the report result.
		Assert.Equal ("User Reported", ChatRef.basicInfoCellController.cell.Message.text);
	}

	[Fact]
	public void ReportingTwiceIsRefusedByTheServer ()
	{
		string data = CopyOfData ();
		Answer (data, "chat/chat_report_user", "{\"i8\": \"5005\", \"i3342\": \"5002\"}");
		Launch (data);
		TapMessageOf ("DeathStroke");
		Do ("tap reportButton");
		// No closes the confirmation without opening an info cell.
		Do ("tap actionCellController/cell/noButton");
		Assert.False (ChatRef.actionCellController.IsOpen);
		Assert.False (ChatRef.basicInfoCellController.IsOpen);

		TapMessageOf ("DeathStroke");
		Do ("tap reportButton");
		Do ("tap actionCellController/cell/yesButton");
		Host.Run (0.5f);
		// On the second attempt, yes leads to the refusal from the edited report answer, shown in
		// the info cell.
		Assert.Equal ("You have already rerpoted this user", ChatRef.basicInfoCellController.cell.Message.text);
	}
	#endregion

	#region Inbox
	static UILabel HudNewsCount {
		get { return Singleton<cHUD>.Instance.hudRefs.newsNotificationCount; }
	}

	[Fact]
	public void TheInboxShowsMessagesNewsAndSystemNewsWithTheirUnreadCounts ()
	{
		Launch ();
		// The HUD counts 3 before the inbox opens and 2 after one message is read and the tabs are
		// visited.
		Assert.Equal ("3", HudNewsCount.text);
		Do ("tap inboxBtn");
		Host.Run (1f);
		Assert.True (Singleton<cInbox>.Instance.IsOpen);
		Assert.Equal ("Raid", Label ("InboxCell_pm_2/titleLbl"));
		Assert.Equal ("Welcome", Label ("InboxCell_pm_1/titleLbl"));
		Assert.Equal ("Messages (2)", Label ("messagesTab/messagesTabLbl"));
		Assert.Equal ("System (2)", Label ("systemNewsTab/systemNewsTabLbl"));

		Do ("tap InboxCell_pm_2");
		Assert.Equal ("Join our raid tomorrow at noon.", Label ("detailGrp/detailBodyLbl"));
		Assert.Equal ("Chachu", Label ("detailGrp/detailFromLbl"));
		// Reading a message lowers the tab count from 2 to 1 and hides that cell's unread icon.
		Assert.Equal ("Messages (1)", Label ("messagesTab/messagesTabLbl"));
		Assert.False (Find ("InboxCell_pm_2").GetComponent<rInboxCell> ().unreadIcon.activeSelf);

		Do ("tap newsTab");
		Assert.Equal ("You were attacked", Label ("InboxCell_n1/titleLbl"));
		Do ("tap systemNewsTab");
		Assert.Equal ("Server maintenance", Label ("InboxCell_0/titleLbl"));
		Assert.Equal ("New event", Label ("InboxCell_1/titleLbl"));
		// Visiting the system tab drops the count from its label.
		Assert.Equal ("System", Label ("systemNewsTab/systemNewsTabLbl"));

		Do ("tap Inbox(Clone)/closeBtn");
		Assert.False (Singleton<cInbox>.Instance.IsOpen);
		Assert.Equal ("2", HudNewsCount.text);
	}

	[Fact]
	public void ReadNewsStaysReadWhenThePollBringsItAgain ()
	{
		Launch ();
		Do ("tap inboxBtn");
		Do ("tap newsTab");
		Do ("tap InboxCell_n1");
		Do ("tap Inbox(Clone)/closeBtn");
		string count = HudNewsCount.text;
		// A minute of frames lets polls bring the read news back; the HUD count and the news
		// unread count stay as they were.
		Host.Run (60f);
		Assert.Equal (count, HudNewsCount.text);
		Assert.Equal (0, Singleton<cInbox>.Instance.GetNewsUnreadCount ());
	}

	[Fact]
	public void ReplyWritesBackToTheSender ()
	{
		Launch ();
		Do ("tap inboxBtn");
		Host.Run (1f);
		Do ("tap InboxCell_pm_1");
		Do ("tap detailGrp/replyBtn");
		// Reply fills the form's to field with the sender.
		Assert.Equal ("Rowan", Find ("SendAllianceMessage(Clone)/to").GetComponent<UIInput> ().value);
		Do ("type SendAllianceMessage(Clone)/subject Thanks");
		Do ("type SendAllianceMessage(Clone)/body Glad to be here.");
		Do ("tap SendAllianceMessage(Clone)/sendBtn");
		Host.Run (1f);
		Assert.Equal ("Your message has been sent.", Label ("CommonDialog/messageLabel"));
		Assert.Null (Find ("SendAllianceMessage(Clone)/to"));
		// The inbox stays open behind the closed form.
		Assert.True (Singleton<cInbox>.Instance.IsOpen);
	}

	[Fact]
	public void AMessageNeedsARecipientAndAnUnknownPlayerIsRefused ()
	{
		string data = CopyOfData ();
		Answer (data, "inbox/send_message", "{\"i8\": \"5005\", \"i10\": \"5003\"}");
		Launch (data);
		Do ("tap inboxBtn");
		Host.Run (1f);
		Do ("tap Inbox(Clone)/newMessageBtn");
		Do ("type SendAllianceMessage(Clone)/body Hello?");
		Do ("tap SendAllianceMessage(Clone)/sendBtn");
		// A send without a recipient is refused at once, with no frames run, by a dialog asking
		// for both fields.
		Assert.Equal ("Write a message and who it is for.", Label ("CommonDialog/messageLabel"));
		Do ("tap CommonDialog/okButton");

		Do ("type SendAllianceMessage(Clone)/to Nobody");
		Do ("tap SendAllianceMessage(Clone)/sendBtn");
		Host.Run (1f);
		// The unknown name gets the refusal from the edited send_message answer; the form stays
		// open behind the dialog.
		Assert.NotNull (Find ("SendAllianceMessage(Clone)/to"));
		Assert.Equal ("There is no player with that name.", Label ("CommonDialog/messageLabel"));
	}

	[Fact]
	public void AKickMessageTakesThePlayerOutOfTheAlliance ()
	{
		string data = DataWithAlliance ();
		string file = Path.Combine (data, "inbox", "get_messages.json");
		// A kick message is added to the i441 object of the inbox answer by a text replace before
		// launch.
		File.WriteAllText (file, File.ReadAllText (file).Replace ("\"i441\": {", "\"i441\": {\"pm_9\": {\"i780\": \"pm_9\", \"i548\": \"Rowan\", \"i433\": \"Kicked\", \"i431\": \"You were removed from Iron Wolves.\", \"i430\": 1765599000, \"i435\": \"10\"},"));
		Launch (data);
		Assert.Equal ("Iron Wolves", Singleton<cHUD>.Instance.hudRefs.allianceNameLbl.text);
		Do ("tap inboxBtn");
		Host.Run (1f);
		Do ("tap CommonDialog/okButton");
		// Confirming the dialog that opened with the inbox clears the alliance id.
		Assert.Null (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId);
		Do ("tap Inbox(Clone)/closeBtn");
		// After the inbox closes, the HUD shows No Alliance and the chat's alliance button is
		// hidden.
		Assert.Equal ("No Alliance", Singleton<cHUD>.Instance.hudRefs.allianceNameLbl.text);
		Assert.False (ChatRef.AllianceButton.activeSelf);
	}
	#endregion

	#region Feedback
	[Fact]
	public void TheFeedbackBubbleCountsRepliesAndTheConversationOpensThroughTheHelpDesk ()
	{
		// The help desk's fields are static, so they are reset before launch to keep an earlier
		// test's values out of the asserts.
		HelpDesk.HelpDeskService.shown = null;
		HelpDesk.HelpDeskService.unreadReplies = 2;
		Launch ();
		Assert.True (Singleton<cHUD>.Instance.hudRefs.userFeedbackNotificationBubble.activeSelf);
		Assert.Equal ("2", Singleton<cHUD>.Instance.hudRefs.userFeedbackNotificationCount.text);

		Do ("tap userFeedbackBtn");
		// The tap opens the conversation under the player's name and hides the bubble.
		Assert.Equal ("conversation", HelpDesk.HelpDeskService.shown);
		Assert.Equal ("Aldric", HelpDesk.HelpDeskService.userName);
		Assert.False (Singleton<cHUD>.Instance.hudRefs.userFeedbackNotificationBubble.activeSelf);
	}

	[Fact]
	public void FaqOpensThroughTheHelpDesk ()
	{
		// Cleared first, so only this test's call can set faqs.
		HelpDesk.HelpDeskService.shown = null;
		Launch ();
		// The HUD layout has no FAQ button yet: the HUD's handler is called as its button would.
		Find ("HUD").SendMessage ("FaqClicked");
		Assert.Equal ("faqs", HelpDesk.HelpDeskService.shown);
	}
	#endregion
}
