using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The chat panel (eChat, cChat, cChatView, cChatService, cServerChatQueue) and its context menu.
/// </summary>
public class ChatTests : GameTest
{
	static string Text (string path)
	{
		GameObject go = Find (path);
		Assert.True (go != null, "no object at " + path);
		return go.GetComponent<Text> ().text;
	}

	/// <summary>The texts of the cells in the panel's message list.</summary>
	static List<string> Messages ()
	{
		return Find ("chatRef/messageList").GetComponentsInChildren<MessageCell> ().Select (c => c.message.text).ToList ();
	}

	static rChat ChatRef {
		get { return Object.FindObjectOfType<rChat> (); }
	}

	/// <summary>The player Aldric as a member (rank 3) of the alliance Silver Hawks.</summary>
	internal static string DataWithAlliance (int rank = 3)
	{
		string data = CopyOfData ();
		AllianceTests.SetPlayer (data, new Dictionary<string, object> { { "i451", "201" }, { "i452", "Silver Hawks" }, { "i484", rank }, { "i3457", 3 } });
		return data;
	}

	[Fact]
	public void PanelOpensOnTheGlobalChannelWithTheServersMessagesAndSlidesClosed ()
	{
		Launch ();
		Do ("tap sliderButton");
		Assert.Equal (ChatPanelState.Open, Singleton<cChat>.Instance.chatPanelState);
		Assert.Equal (2, ChatRef.chatPanelAnimator.GetInteger ("Open"));
		List<string> messages = Messages ();
		Assert.Contains ("Anyone up for a raid tonight?", messages);
		Assert.Contains ("Night Watch is looking for members.", messages);
		Assert.DoesNotContain ("Supplies sent to everyone today.", messages);

		Do ("tap sliderButton");
		Assert.Equal (ChatPanelState.Closed, Singleton<cChat>.Instance.chatPanelState);
		Assert.Equal (1, ChatRef.chatPanelAnimator.GetInteger ("Open"));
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
		Assert.Equal ("", ChatRef.messageInputField.text);
	}

	[Fact]
	public void AnEmptyMessageIsNotSent ()
	{
		Launch ();
		Do ("tap sliderButton");
		int before = Messages ().Count;
		Do ("type messageInputField    ");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Equal (before, Messages ().Count);
	}

	[Fact]
	public void NewMessagesArriveWithThePoll ()
	{
		string data = CopyOfData ();
		Launch (data);
		Do ("tap sliderButton");
		Assert.DoesNotContain ("Who wants to trade?", Messages ());

		string file = Path.Combine (data, "chat", "get_messages.json");
		File.WriteAllText (file, File.ReadAllText (file).Replace ("\"i372\": [", "\"i372\": [{\"i780\": \"chat_9\", \"i31\": \"Chachu\", \"i28\": 34, \"i371\": \"Who wants to trade?\", \"i59\": 1765599400.0},"));
		Host.Run (7f);
		Assert.Contains ("Who wants to trade?", Messages ());
		Assert.Single (Messages (), "Who wants to trade?");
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
		Assert.True (ChatRef.messageInputField.interactable);

		Do ("type messageInputField Ready for war");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Equal ("Ready for war", Find ("chatRef/messageList").GetComponentsInChildren<AllianceUserCell> ().Last ().message.text);

		Do ("tap globalTab");
		Assert.Contains ("Anyone up for a raid tonight?", Messages ());
		Assert.DoesNotContain ("Ready for war", Messages ());
	}

	[Fact]
	public void WithoutAnAllianceTheAllianceChannelAsksToJoinOne ()
	{
		Launch ();
		Do ("tap sliderButton");
		Do ("tap allianceTab");
		Assert.Empty (Messages ());
		Assert.True (ChatRef.allianceNotJoined.activeSelf);
		Assert.False (ChatRef.messageInputField.interactable);

		Do ("tap joinAllianceButton");
		Assert.True (Singleton<cAllianceManager>.Instance.IsOpen);
	}

	[Fact]
	public void ABanFromTheServerLocksTheGlobalInputUntilItEnds ()
	{
		string data = CopyOfData ();
		File.WriteAllText (Path.Combine (data, "chat", "set_message.json"), "{\"i8\": \"5005\", \"i449\": 3}");
		Launch (data);
		Do ("tap sliderButton");
		int before = Messages ().Count;
		Do ("type messageInputField You are all cowards");
		Do ("tap sendButton");
		Host.Run (1f);
		Assert.Equal (before, Messages ().Count);
		Assert.False (ChatRef.messageInputField.interactable);
		Assert.True (ChatRef.banTimerCell.IsOpen);

		Host.Run (4f);
		Assert.True (ChatRef.messageInputField.interactable);
		Assert.False (ChatRef.banTimerCell.IsOpen);
	}

	[Fact]
	public void AMessageTheServerTakesForSpamIsNotShown ()
	{
		string data = CopyOfData ();
		File.WriteAllText (Path.Combine (data, "chat", "set_message.json"), "{\"i8\": \"5005\", \"i368\": \"5002\"}");
		Launch (data);
		Do ("tap sliderButton");
		Do ("type messageInputField Buy gems cheap");
		Do ("tap sendButton");
		Host.Run (0.5f);
		Assert.DoesNotContain ("Buy gems cheap", Messages ());
		Assert.True (ChatRef.basicInfoCellController.IsOpen);
	}

	#region Context menu
	/// <summary>Opens the panel and taps the message of the given player.</summary>
	static void TapMessageOf (string username)
	{
		if (Singleton<cChat>.Instance.chatPanelState != ChatPanelState.Open) {
			Do ("tap sliderButton");
		}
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
		Singleton<cChat>.Instance.OpenContextMenu (Messages ().Count - 1);
		Assert.False (ChatRef.contextMenu.gameObject.activeSelf);
	}

	[Fact]
	public void ScoutVisitsThePlayersTown ()
	{
		Launch ();
		TapMessageOf ("Rowan");
		Do ("tap scoutButton");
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
		Assert.Equal ("JohnSnow", Find ("SendAllianceMessage(Clone)/to").GetComponent<UIInput> ().value);

		Do ("type SendAllianceMessage(Clone)/body Thanks for the help");
		Do ("tap SendAllianceMessage(Clone)/sendBtn");
		Host.Run (1f);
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
		Assert.Equal (sent + 1, Singleton<cData>.Instance.PlayerData.SendGiftCount);
		Assert.Contains ("Rowan", Label ("CommonDialog/messageLabel"));
		Assert.False (Singleton<cGiftsServer>.Instance.giftSentFromWorldChat);
	}

	[Fact]
	public void SupplyOnTheAllianceChannelSendsSuppliesToTheMember ()
	{
		Launch (DataWithAlliance (1));
		int sent = Singleton<cData>.Instance.PlayerData.SuppliesSentCount;
		Do ("tap sliderButton");
		Do ("tap allianceTab");
		AllianceUserCell cell = Find ("chatRef/messageList").GetComponentsInChildren<AllianceUserCell> ().First ();
		cell.GetComponentInParent<eAllianceUserCell> ().SendMessage ("OnMessageClicked");
		rContextMenu buttons = ChatRef.contextMenu.GetComponent<rContextMenu> ();
		Assert.True (buttons.supplyButton.activeSelf);
		Assert.False (buttons.ignoreButton.activeSelf);
		Assert.False (buttons.reportButton.activeSelf);

		Do ("tap supplyButton");
		Host.Run (1f);
		Assert.Equal (sent + 1, Singleton<cData>.Instance.PlayerData.SuppliesSentCount);
	}

	[Fact]
	public void IgnoreAsksThenHidesThePlayersMessages ()
	{
		Launch ();
		TapMessageOf ("Rowan");
		Do ("tap ignoreButton");
		Assert.True (ChatRef.basicInfoCellController.IsOpen);
		Assert.Contains ("Rowan", ChatRef.basicInfoCellController.cell.Message.text);
		Assert.Contains ("Anyone up for a raid tonight?", Messages ());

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
		Assert.True (ChatRef.actionCellController.IsOpen);
		Assert.Contains ("DeathStroke", ChatRef.actionCellController.cell.Message.text);

		Do ("tap actionCellController/cell/yesButton");
		Host.Run (0.5f);
		Assert.False (ChatRef.actionCellController.IsOpen);
		Assert.Equal ("User Reported", ChatRef.basicInfoCellController.cell.Message.text);
	}

	[Fact]
	public void ReportingTwiceIsRefusedByTheServer ()
	{
		string data = CopyOfData ();
		File.WriteAllText (Path.Combine (data, "chat", "chat_report_user.json"), "{\"i8\": \"5005\", \"i3342\": \"5002\"}");
		Launch (data);
		TapMessageOf ("DeathStroke");
		Do ("tap reportButton");
		Do ("tap actionCellController/cell/noButton");
		Assert.False (ChatRef.actionCellController.IsOpen);
		Assert.False (ChatRef.basicInfoCellController.IsOpen);

		TapMessageOf ("DeathStroke");
		Do ("tap reportButton");
		Do ("tap actionCellController/cell/yesButton");
		Host.Run (0.5f);
		Assert.Equal ("You have already rerpoted this user", ChatRef.basicInfoCellController.cell.Message.text);
	}
	#endregion
}
