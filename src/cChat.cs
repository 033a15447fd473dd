/*
 * Runs the chat between the server and the panel. Init is retried by every panel call until the
 * rChat panel and the player's data exist; it then hooks the alliance events and starts a poll
 * loop. Each answer goes through AddMessages, which drops ids seen before and merges the server's
 * copy of a sent message, then onto the undisplayed lists. ShowNewMessages moves those to the
 * displayed lists and rebuilds the cells. Sent messages wait in two queues that are matched to
 * answers in order. shownMessages ties each cell's row to its message for the context menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SNS;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The chat: keeps both channels' messages (mChat), shows the active channel's in the panel's
/// message list, polls the chat server, sends the player's messages and runs the context menu's
/// actions on the chosen player. cChatView draws the panel, cChatService builds the requests.
/// Nothing runs until the chat panel (rChat) is in the scene and the player's data is loaded.
/// </summary>
public class cChat : Singleton<cChat>
{
	/// <summary>
	/// Serializable so the ban event can be shown and wired in the Unity inspector.
	/// </summary>
	[Serializable]
	public class ChatBanEvent : UnityEvent<int> { }

	/// <summary>
	/// Raised with the ban's length in seconds when the server says the player is banned from chat.
	/// </summary>
	public ChatBanEvent OnChatBanEvent = new ChatBanEvent();

	/// <summary>
	/// isInitialized gates the whole class. isFirstRequestDone keeps the poll passing true to
	/// ReceiveMessages, as Init does, until the first answer has been handled.
	/// </summary>
	private bool isInitialized;
	private bool isFirstRequestDone;
	private ChatPanelState panelState = ChatPanelState.Closed;
	/// <summary>
	/// The channel the list shows and the one SendChatMessage posts to.
	/// </summary>
	private ChatType activeChat = ChatType.Global;
	private mChat chatData = new mChat(kChat.DEFAULT_MAX_MESSAGE_COUNT);
	/// <summary>
	/// Ids of every message taken in, so a message that comes back in a later poll is skipped. The
	/// set is cleared only when the first answer replaces the chat.
	/// </summary>
	private HashSet<string> receivedMessageIds = new HashSet<string>();
	/// <summary>
	/// Two parallel queues with one entry each per sent message: its channel and its trimmed, cut
	/// text. ProcessSentMessages dequeues them together, so they are always enqueued and cleared
	/// together.
	/// </summary>
	private Queue<ChatType> sentMessageChannels = new Queue<ChatType>();
	private Queue<string> sentMessages = new Queue<string>();
	/// <summary>
	/// The player the context menu was last opened on; the menu's buttons act on this player.
	/// </summary>
	private mContextMenu contextMenuTarget = new mContextMenu();
	private Transform messageList;
	/// <summary>
	/// The messages behind the cells in the list, by row.
	/// </summary>
	private List<mChatMessage> shownMessages = new List<mChatMessage>();
	/// <summary>
	/// The Time.time at which the chat ban ends. Its start value of 0 counts as not banned, because
	/// Time.time starts at 0.
	/// </summary>
	private float banEndTime;
	/// <summary>
	/// Kept so OnDestroy removes the same delegate it added.
	/// </summary>
	private UnityAction giftFromChatListener;

	protected cChat()
	{
	}

	public ChatPanelState chatPanelState
	{
		get { return panelState; }
	}

	private rChat chatRef
	{
		get { return Singleton<cChatView>.Instance.chatRef; }
	}

	private bool IsBanned
	{
		get { return Time.time < banEndTime; }
	}

	private void Start()
	{
		Init();
	}

	/// <summary>
	/// Sets the chat up once; true when it is ready.
	/// </summary>
	public bool Init()
	{
		if (isInitialized)
		{
			return true;
		}
		// Returns false without setting the flag, so the next call tries again. This is why
		// ApplyPanelState and SendChatMessage call Init first.
		if (Singleton<cData>.Instance.PlayerData == null || UnityEngine.Object.FindObjectOfType<rChat>() == null)
		{
			return false;
		}
		isInitialized = true;

		Singleton<cChatView>.Instance.Init();
		Singleton<cChatView>.Instance.SetAllianceButtonState();
		// Searches the whole panel hierarchy depth-first. A null result leaves the cells unbuilt,
		// but the ticker text still updates.
		messageList = FindChild(chatRef.transform, kChat.MESSAGE_LIST);

		if (eChat.OnChatTabClicked != null)
		{
			eChat.OnChatTabClicked.AddListener(OnChatTabClicked);
		}
		giftFromChatListener = Singleton<cGiftsServer>.Instance.GiftSentFromWorldChatCallBack;
		eContextMenu.onSendGiftButtonClicked.AddListener(giftFromChatListener);
		Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.AddListener(OnAllianceLeftDisbandedKicked);
		Singleton<cInbox>.Instance.OnPlayerKicked.AddListener(OnAllianceLeftDisbandedKicked);
		Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.AddListener(OnAllianceLeftDisbandedKicked);
		Singleton<cJoinAlliance>.Instance.OnAllianceJoined.AddListener(OnAllianceJoinedOrCreated);
		Singleton<cCreateAllianceUpdated>.Instance.OnCreateAlliance.AddListener(OnAllianceJoinedOrCreated);

		// Shows the panel in whatever state it was set to before Init could succeed.
		ApplyPanelState();
		// The first request goes out at once; the poll loop then waits one interval before its
		// first request.
		Singleton<cChatService>.Instance.ReceiveMessages(true);
		StartCoroutine(PollMessages());
		return true;
	}

	/// <summary>
	/// The context menu's gift event is static, so its listener goes with this chat.
	/// </summary>
	private void OnDestroy()
	{
		if (giftFromChatListener != null)
		{
			eContextMenu.onSendGiftButtonClicked.RemoveListener(giftFromChatListener);
		}
	}

	#region Panel
	public void OpenChatPanel()
	{
		panelState = ChatPanelState.Open;
		ApplyPanelState();
	}

	public void CloseChatPanel()
	{
		panelState = ChatPanelState.Closed;
		ApplyPanelState();
	}

	public void HideChatPanel()
	{
		panelState = ChatPanelState.Hidden;
		ApplyPanelState();
	}

	private void ApplyPanelState()
	{
		if (!Init())
		{
			return;
		}
		switch (panelState)
		{
		case ChatPanelState.Open:
			Singleton<cChatView>.Instance.OpenChatPanel();
			break;
		case ChatPanelState.Closed:
			Singleton<cChatView>.Instance.CloseChatPanel();
			break;
		default:
			Singleton<cChatView>.Instance.HideChatPanel();
			break;
		}
	}

	private void OnChatTabClicked(ChatType type)
	{
		Singleton<cChatView>.Instance.ChatTabClicked(type);
		if (activeChat != type)
		{
			activeChat = type;
			RefreshMessageList(true);
		}
	}

	public void OpenAlliance()
	{
		CloseChatPanel();
		Singleton<cAllianceManager>.Instance.Open();
	}
	#endregion

	#region Receive
	private IEnumerator PollMessages()
	{
		while (true)
		{
			yield return new WaitForSeconds(kChat.DEFAULT_POLL_INTERVAL);
			// Skips a tick while a chat request is pending or the connection is down, so requests
			// do not pile up.
			if (!Singleton<cChatRequestQueue>.Instance.IsBusy && !Singleton<cErrorHandler>.Instance.connectionError)
			{
				Singleton<cChatService>.Instance.ReceiveMessages(!isFirstRequestDone);
			}
		}
	}

	/// <summary>
	/// The first answer replaces whatever the chat held.
	/// </summary>
	public void ProcessReceivedMessagesForFirstRequest(Dictionary<string, object> jsonData)
	{
		isFirstRequestDone = true;
		// A new mChat and an empty id set drop everything held before, including the player's own
		// messages that have no id yet.
		chatData = new mChat(kChat.DEFAULT_MAX_MESSAGE_COUNT);
		receivedMessageIds.Clear();
		ProcessReceivedMessages(jsonData);
	}

	public void ProcessReceivedMessages(Dictionary<string, object> jsonData)
	{
		// Answers that arrive before Init has succeeded are ignored.
		if (!isInitialized)
		{
			return;
		}
		AddMessages(GenericHelper.GetList(kServer.GSI_CHAT_BLOCK, jsonData), ChatType.Global);
		AddAllianceMessages(jsonData);
		// The ban check runs after the messages are queued, so a ban does not drop what the answer
		// carried.
		CheckChatBan(jsonData);
		ShowNewMessages();
	}

	/// <summary>
	/// The alliance channel only while the player is in an alliance.
	/// </summary>
	private void AddAllianceMessages(Dictionary<string, object> jsonData)
	{
		if (!string.IsNullOrEmpty(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId))
		{
			AddMessages(GenericHelper.GetList(kServer.GSI_ALLIANCE_CHAT_BLOCK, jsonData), ChatType.Alliance);
		}
	}

	private void AddMessages(List<object> block, ChatType channel)
	{
		if (block == null)
		{
			return;
		}
		foreach (object entry in block)
		{
			Dictionary<string, object> messageData = entry as Dictionary<string, object>;
			if (messageData == null)
			{
				continue;
			}
			string messageId = GenericHelper.GetString(kServer.GSI_MESSAGE_ID, messageData);
			// Messages without an id cannot be recognised as repeats by id.
			if (messageId != null && receivedMessageIds.Contains(messageId))
			{
				continue;
			}

			mChatMessage message;
			// A message that cannot be parsed is logged and skipped, and the rest of the block is
			// still read. Its id is not recorded, so a later poll tries it again.
			try
			{
				message = ParseMessage(messageData, channel);
			}
			catch (Exception e)
			{
				Debug.LogWarning("Chat message " + messageId + " not read: " + e.Message);
				continue;
			}
			message.messageId = messageId;
			if (messageId != null)
			{
				receivedMessageIds.Add(messageId);
			}

			// The server's copy of a message the player sent is already shown; it only gets its id.
			mChatMessage echoed = FindUnconfirmedOwnMessage(channel, SenderOf(message), message.messageContent);
			// Displayed messages are searched before undisplayed ones, and the first unconfirmed
			// own message with the same text gets the id. Two identical sends are therefore
			// confirmed one per echo.
			if (echoed != null)
			{
				echoed.messageId = messageId;
				continue;
			}
			Undisplayed(channel).Add(message);
		}
	}

	private mChatMessage ParseMessage(Dictionary<string, object> messageData, ChatType channel)
	{
		// A greetings key wins over any message type. The system and announce types come next, and
		// only then does the channel pick the user message class.
		if (messageData.ContainsKey(kChat.GREETINGS_KEY))
		{
			return new mGreetingsMessage(messageData);
		}
		string messageType = GenericHelper.GetString(kServer.GSI_CHAT_MESSAGE_TYPE, messageData);
		if (messageType == kServer.GSV_CHAT_MESSAGE_TYPE_SYSTEM || messageType == kServer.GSV_CHAT_MESSAGE_TYPE_ANNOUNCE)
		{
			return new mSystemMessage(messageData);
		}
		if (channel == ChatType.Alliance)
		{
			mAllianceUserMessage allianceMessage = new mAllianceUserMessage(messageData);
			allianceMessage.isMine = ChatUtils.IsOwnUsername(allianceMessage.username);
			return allianceMessage;
		}
		mUserMessage userMessage = new mUserMessage(messageData);
		userMessage.isMine = ChatUtils.IsOwnUsername(userMessage.username);
		return userMessage;
	}

	/// <summary>
	/// Moves what came in onto the displayed lists and updates the panel and the alliance badge.
	/// </summary>
	private void ShowNewMessages()
	{
		// Read before the lists are moved, because MoveToDisplayed empties the undisplayed list.
		bool isAllianceChanged = chatData.undisplayedAllianceMessages.Count > 0;
		MoveToDisplayed(chatData.undisplayedGlobalMessages, chatData.displayedGlobalMessages);
		MoveToDisplayed(chatData.undisplayedAllianceMessages, chatData.displayedAllianceMessages);
		RefreshMessageList(false);

		if (isAllianceChanged)
		{
			// While the alliance channel is open, its new messages count as read at once, so the
			// badge computed next does not count them.
			if (panelState == ChatPanelState.Open && activeChat == ChatType.Alliance)
			{
				SaveLastMessageTime();
			}
			Singleton<cChatView>.Instance.SetAllianceChatCounter(GetUnreadAllianceMessageCount());
		}
	}

	private void MoveToDisplayed(List<mChatMessage> undisplayed, SizeLimitedList<mChatMessage> displayed)
	{
		foreach (mChatMessage message in undisplayed)
		{
			displayed.Add(message);
		}
		undisplayed.Clear();
	}

	private void CheckChatBan(Dictionary<string, object> jsonData)
	{
		int seconds = GenericHelper.GetInt(kServer.GSI_CHAT_BANNED_TIME, jsonData);
		// A ban already running is not extended or raised again. For example, a 300-second ban at
		// Time.time 100 ends at 400, and answers that repeat it before then change nothing.
		if (seconds > 0 && !IsBanned)
		{
			banEndTime = Time.time + seconds;
			OnChatBanEvent.Invoke(seconds);
		}
	}
	#endregion

	#region Send
	public void SendChatMessage(string message)
	{
		if (!Init())
		{
			return;
		}
		// Null becomes empty and both ends are trimmed; an empty result sends nothing.
		message = message == null ? string.Empty : message.Trim();
		if (message.Length == 0)
		{
			return;
		}
		// A chat ban blocks only the global channel; alliance messages still go out.
		if (activeChat == ChatType.Global && IsBanned)
		{
			return;
		}
		if (activeChat == ChatType.Alliance && string.IsNullOrEmpty(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId))
		{
			return;
		}
		int limit = ChatUtils.inputMessageCharacterLimit;
		// A limit of 0 or less means no cut. With a limit of 200, a 250-character message keeps
		// its first 200 characters.
		if (limit > 0 && message.Length > limit)
		{
			message = message.Substring(0, limit);
		}

		// A failed answer empties the chat queue without a reply, so with the queue idle the
		// messages still waiting for one were never answered.
		if (!Singleton<cChatRequestQueue>.Instance.IsBusy)
		{
			sentMessageChannels.Clear();
			sentMessages.Clear();
		}
		// Queued before the request goes out, so the answer finds its entry.
		sentMessageChannels.Enqueue(activeChat);
		sentMessages.Enqueue(message);
		Singleton<cChatService>.Instance.SendMessages(activeChat, message);
	}

	/// <summary>
	/// Answers come in the order the messages were sent. A sent message is shown at once as the
	/// player's own; refused ones (spam, ban) are not.
	/// </summary>
	public void ProcessSentMessages(Dictionary<string, object> jsonData)
	{
		// An answer with no queued send is dropped whole, together with any messages it carries.
		if (sentMessages.Count == 0)
		{
			return;
		}
		ChatType channel = sentMessageChannels.Dequeue();
		string message = sentMessages.Dequeue();

		// Spam ends processing here: the message is not shown and the answer's other messages are
		// not read.
		if (GenericHelper.GetString(kServer.GSI_CHAT_SPAM_DETECTED, jsonData) == kServer.GSV_RESULT_TRUE)
		{
			StartCoroutine(chatRef.basicInfoCellController.Show(Singleton<cLocale>.Instance.GetString("KEY_CHAT_SPAM_DETECTED"), kChat.INFO_CELL_SECONDS, null, null, null));
			return;
		}
		CheckChatBan(jsonData);
		// A ban stops the own copy of a global message, and the answer's other messages are then
		// not read either.
		if (channel == ChatType.Global && IsBanned)
		{
			return;
		}

		// The own copy is queued before the answer's messages. When AddMessages finds the server's
		// echo, it gives this copy the id instead of adding a second one.
		Undisplayed(channel).Add(CreateOwnMessage(channel, message));
		AddMessages(GenericHelper.GetList(kServer.GSI_CHAT_BLOCK, jsonData), ChatType.Global);
		AddAllianceMessages(jsonData);
		ShowNewMessages();
	}

	private mChatMessage CreateOwnMessage(ChatType channel, string message)
	{
		// Without a known current league, the cell gets league number -1 and division 0.
		int leagueNumber = -1;
		int leagueDivision = 0;
		mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, Singleton<cData>.Instance.PlayerData.CurrentLeague ?? string.Empty);
		if (league != null)
		{
			leagueNumber = ChatUtils.ownLeagueNumber;
			leagueDivision = ChatUtils.ownLeagueDivision;
		}
		if (channel == ChatType.Alliance)
		{
			return new mAllianceUserMessage(null, ChatUtils.ownUsername, ChatUtils.ownRankTitle, ChatUtils.ownLevel, leagueNumber, leagueDivision, ChatUtils.ownVipTier, message, DateTime.UtcNow, true);
		}
		return new mUserMessage(null, ChatUtils.ownUsername, ChatUtils.ownAllainceName, ChatUtils.ownLevel, leagueNumber, leagueDivision, ChatUtils.ownSigilId, ChatUtils.ownVipTier, message, DateTime.UtcNow, true);
	}

	private mChatMessage FindUnconfirmedOwnMessage(ChatType channel, string username, string content)
	{
		// Only the player's own messages can be echoes; a message from anyone else is always
		// added.
		if (username == null || !ChatUtils.IsOwnUsername(username))
		{
			return null;
		}
		foreach (mChatMessage message in Displayed(channel))
		{
			if (message.messageId == null && message.messageContent == content && SenderOf(message) == username)
			{
				return message;
			}
		}
		foreach (mChatMessage message in Undisplayed(channel))
		{
			if (message.messageId == null && message.messageContent == content && SenderOf(message) == username)
			{
				return message;
			}
		}
		return null;
	}
	#endregion

	#region Message list
	/// <summary>
	/// Rebuilds the cells when the active channel's visible messages differ from those shown, or
	/// always when forced. Messages from ignored players are left out.
	/// </summary>
	private void RefreshMessageList(bool force)
	{
		if (!isInitialized)
		{
			return;
		}
		// Ignored players are filtered while this list is built, so an ignore takes effect only on
		// a rebuild.
		List<mChatMessage> visible = new List<mChatMessage>();
		foreach (mChatMessage message in Displayed(activeChat))
		{
			string sender = SenderOf(message);
			if (sender == null || !Singleton<cData>.Instance.GameData.IsPlayerIgnored(sender))
			{
				visible.Add(message);
			}
		}

		// Compared by reference: the same message objects in the same order mean nothing changed,
		// so polls that bring nothing new keep the cells.
		if (!force && IsSameList(visible, shownMessages))
		{
			return;
		}
		shownMessages = visible;

		if (messageList != null)
		{
			for (int i = messageList.childCount - 1; i >= 0; i--)
			{
				// DestroyImmediate leaves the new cells as the only children when this returns,
				// unlike Destroy, which waits for the frame's end.
				UnityEngine.Object.DestroyImmediate(messageList.GetChild(i).gameObject);
			}
			for (int row = 0; row < shownMessages.Count; row++)
			{
				CreateCell(shownMessages[row], row);
			}
		}

		// The ticker shows the newest visible message as sender and text, or nothing when the list
		// is empty.
		chatRef.chatText.text = shownMessages.Count > 0 ? TickerText(shownMessages[shownMessages.Count - 1]) : string.Empty;
	}

	private static bool IsSameList(List<mChatMessage> a, List<mChatMessage> b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		for (int i = 0; i < a.Count; i++)
		{
			if (!ReferenceEquals(a[i], b[i]))
			{
				return false;
			}
		}
		return true;
	}

	private void CreateCell(mChatMessage message, int row)
	{
		string layout;
		switch (message.messageType)
		{
		case ChatMessageType.User:
			layout = kChat.USER_CELL;
			break;
		case ChatMessageType.Alliance:
			layout = kChat.ALLIANCE_USER_CELL;
			break;
		case ChatMessageType.Greetings:
			layout = kChat.GREETINGS_CELL;
			break;
		default:
			// Notices in the alliance channel are its announcements.
			layout = activeChat == ChatType.Alliance ? kChat.ALLIANCE_CELL : kChat.SYSTEM_CELL;
			break;
		}
		GameObject cellObject = UnityEngine.Object.Instantiate(Resources.Load(layout)) as GameObject;
		cellObject.name = layout + "_" + row;
		cellObject.transform.SetParent(messageList, false);
		MessageCell cell = cellObject.GetComponentInChildren<MessageCell>();
		// The row is the index in shownMessages that OpenContextMenu expects for this cell.
		cell.row = row;

		string time = FormatTime(message.timestamp);
		// Cells are matched by component type, and a cell of no listed type gets no data. The
		// casts below rely on the layout chosen above matching the message's class.
		if (cell is UserCell)
		{
			UserCell userCell = (UserCell)cell;
			mUserMessage userMessage = (mUserMessage)message;
			userCell.isMine = userMessage.isMine;
			userCell.SetData(userMessage.messageContent, userMessage.username, userMessage.allianceName, userMessage.vipTier, userMessage.sigilId, userMessage.leagueNumber, userMessage.leagueDivision, time);
			SetVipBadge(userCell.vipBadge, userMessage.vipTier);
		}
		else if (cell is AllianceUserCell)
		{
			AllianceUserCell allianceUserCell = (AllianceUserCell)cell;
			mAllianceUserMessage allianceMessage = (mAllianceUserMessage)message;
			allianceUserCell.isMine = allianceMessage.isMine;
			allianceUserCell.SetData(allianceMessage.messageContent, allianceMessage.username, allianceMessage.vipTier, allianceMessage.leagueNumber, allianceMessage.leagueDivision, time, allianceMessage.rankTitle);
			SetVipBadge(allianceUserCell.vipBadge, allianceMessage.vipTier);
		}
		else if (cell is GreetingsCell)
		{
			((GreetingsCell)cell).SetData(message.messageContent);
		}
		else if (cell is AllianceCell)
		{
			((AllianceCell)cell).SetData(message.messageContent, kChat.ANNOUNCEMENT_COLOR);
		}
		else if (cell is SystemCell)
		{
			((SystemCell)cell).SetData(message.messageContent);
		}
	}

	private void SetVipBadge(UnityEngine.UI.Image vipBadge, int vipTier)
	{
		vipBadge.gameObject.SetActive(vipTier > 0);
		// Tier 0 hides the badge. A tier of 1 or more shows it, and its sprite is set only when
		// vipTierBadges has an entry at that index.
		if (vipTier > 0 && vipTier < chatRef.vipTierBadges.Length)
		{
			vipBadge.sprite = chatRef.vipTierBadges[vipTier];
		}
	}

	private static string FormatTime(DateTime timestamp)
	{
		// The invariant culture gives the same 24-hour format on every device, for example 14:05.
		return timestamp.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);
	}

	private static string TickerText(mChatMessage message)
	{
		string sender = SenderOf(message);
		return sender != null ? sender + ": " + message.messageContent : message.messageContent;
	}

	/// <summary>
	/// Only user messages have a sender. Notices and greetings return null, which keeps them out of
	/// the ignore filter, the echo match and the ticker's name prefix.
	/// </summary>
	private static string SenderOf(mChatMessage message)
	{
		if (message is mUserMessage)
		{
			return ((mUserMessage)message).username;
		}
		if (message is mAllianceUserMessage)
		{
			return ((mAllianceUserMessage)message).username;
		}
		return null;
	}

	private SizeLimitedList<mChatMessage> Displayed(ChatType channel)
	{
		return channel == ChatType.Alliance ? chatData.displayedAllianceMessages : chatData.displayedGlobalMessages;
	}

	private List<mChatMessage> Undisplayed(ChatType channel)
	{
		return channel == ChatType.Alliance ? chatData.undisplayedAllianceMessages : chatData.undisplayedGlobalMessages;
	}

	private static Transform FindChild(Transform parent, string name)
	{
		// Depth-first in child order: the first match at any depth wins.
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindChild(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
	#endregion

	#region Alliance channel
	/// <summary>
	/// Remembers the newest alliance message as read, so the badge counts only later ones.
	/// </summary>
	public void SaveLastMessageTime()
	{
		// Starts from the saved time, so the read mark never moves back.
		double latest = GetLastReadAllianceMessageTime();
		foreach (mChatMessage message in chatData.displayedAllianceMessages)
		{
			latest = Math.Max(latest, GlobalUtils.ConvertToUnixEpoch(message.timestamp));
		}
		// Stored as an invariant-culture string. GetLastReadAllianceMessageTime parses it the same
		// way and falls back to 0 when the value is missing or unreadable.
		PlayerPrefs.SetString(kChat.PREFS_LAST_ALLIANCE_MESSAGE_TIME, latest.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	private double GetLastReadAllianceMessageTime()
	{
		double time;
		string saved = PlayerPrefs.GetString(kChat.PREFS_LAST_ALLIANCE_MESSAGE_TIME, "0");
		return double.TryParse(saved, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out time) ? time : 0;
	}

	private int GetUnreadAllianceMessageCount()
	{
		double lastRead = GetLastReadAllianceMessageTime();
		int count = 0;
		foreach (mChatMessage message in chatData.displayedAllianceMessages)
		{
			mAllianceUserMessage allianceMessage = message as mAllianceUserMessage;
			// Counts only other players' alliance messages newer than the saved time; notices and
			// the player's own messages do not count.
			if (allianceMessage != null && !allianceMessage.isMine && GlobalUtils.ConvertToUnixEpoch(message.timestamp) > lastRead)
			{
				count++;
			}
		}
		return count;
	}

	private void OnAllianceLeftDisbandedKicked()
	{
		// Both lists are cleared so nothing from the old alliance stays, and the badge is reset to
		// 0.
		chatData.displayedAllianceMessages.Clear();
		chatData.undisplayedAllianceMessages.Clear();
		Singleton<cChatView>.Instance.SetAllianceButtonState();
		Singleton<cChatView>.Instance.SetAllianceChatCounter(0);
		if (activeChat == ChatType.Alliance)
		{
			RefreshMessageList(true);
		}
	}

	private void OnAllianceJoinedOrCreated()
	{
		Singleton<cChatView>.Instance.SetAllianceButtonState();
		// Asks for messages at once so the new alliance's channel fills without waiting for the
		// next poll.
		Singleton<cChatService>.Instance.ReceiveMessages(false);
	}
	#endregion

	#region Context menu
	/// <summary>
	/// Opens the menu on the sender of the message in the given row; the player's own messages
	/// and notices have no menu.
	/// </summary>
	public void OpenContextMenu(int row)
	{
		// A row from a list that has since been rebuilt may be out of range, and is then ignored.
		if (row < 0 || row >= shownMessages.Count)
		{
			return;
		}
		mChatMessage message = shownMessages[row];
		string username;
		int level;
		if (message is mUserMessage)
		{
			username = ((mUserMessage)message).username;
			level = ((mUserMessage)message).level;
		}
		else if (message is mAllianceUserMessage)
		{
			username = ((mAllianceUserMessage)message).username;
			level = ((mAllianceUserMessage)message).level;
		}
		else
		{
			return;
		}
		if (ChatUtils.IsOwnUsername(username))
		{
			return;
		}
		// Stored so the menu buttons below act on this player after the menu has opened.
		contextMenuTarget.username = username;
		contextMenuTarget.level = level;
		Singleton<cChatView>.Instance.OpenContextMenu(username, level);
	}

	public void OnScoutButtonClicked()
	{
		// Scouting leaves the chat, so the panel closes first.
		CloseChatPanel();
		Singleton<cChatView>.Instance.OnScoutButtonClicked(contextMenuTarget.username);
	}

	public void OnMessageButtonClicked()
	{
		Singleton<cChatView>.Instance.OnMessageButtonClicked(contextMenuTarget.username);
	}

	public void OnSendGiftButtonClicked()
	{
		Singleton<cChatView>.Instance.OnSendGiftButtonClicked(contextMenuTarget.username);
	}

	public void OnSupplyButtonClicked()
	{
		Singleton<cChatView>.Instance.OnSupplyButtonClicked(contextMenuTarget.username);
	}

	/// <summary>
	/// cChatView asks and records the ignore; the player's messages leave the list once it has.
	/// </summary>
	public void OnIgnoreButtonClicked()
	{
		string username = contextMenuTarget.username;
		Singleton<cChatView>.Instance.OnIgnoreButtonClicked(username);
		StartCoroutine(RefreshWhenIgnored(username));
	}

	/// <summary>
	/// Checks once per frame until the ignore has been recorded in the game data.
	/// </summary>
	private IEnumerator RefreshWhenIgnored(string username)
	{
		while (!Singleton<cData>.Instance.GameData.IsPlayerIgnored(username))
		{
			yield return null;
		}
		// Not forced: the cells are rebuilt only if the filtered list changed.
		RefreshMessageList(false);
	}

	public void OnReportButtonClicked()
	{
		Singleton<cChatView>.Instance.OnReportButtonClicked(contextMenuTarget.username);
	}

	public void ReportUserConfirmed()
	{
		// Reports the player the context menu was opened on.
		Singleton<cChatService>.Instance.ReportUser(contextMenuTarget.username);
	}

	public void OnReportUserSuccess(Dictionary<string, object> jsonData)
	{
		Singleton<cChatView>.Instance.OnReportUserSuccess(jsonData);
	}
	#endregion
}
