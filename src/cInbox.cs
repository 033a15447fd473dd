/*
 * Keeps the inbox's three kinds of entries. Messages and news are dictionaries on the player data,
 * keyed by id, where an entry counts as read once it holds the read key. System news is a list in
 * this class, and the player data keeps how many of them were read. LoadStartData is called from
 * every count and getter, and it loads the start answer once for each player data object. OpenView
 * builds the view, shows the messages tab and requests the messages. MessagesComplete merges the
 * answer and refreshes the tab and the HUD count. ShowTab rebuilds the cells, and OpenEntry marks
 * an entry read and refreshes the labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The inbox: private messages, news of what happened to the player, and the game's system news,
/// each with an unread count for the HUD. The start answer brings the first messages and system
/// news, the poll the news, and opening the inbox fetches the messages again.
/// </summary>
public class cInbox : Singleton<cInbox>
{
	/// <summary>
	/// UpdateTabLabels casts the tab to an int to index its button and label arrays, so this order
	/// must match those arrays.
	/// </summary>
	public enum Tab
	{
		Messages,
		News,
		SystemNews
	}

	private const string LAYOUT = "Inbox";
	private const string CELL_LAYOUT = "InboxCell";
	private const string MESSAGES_URL_STRING = "inbox/get_messages/";

	/// <summary>
	/// Raised when the server says the player was kicked from the alliance (or it was disbanded).
	/// </summary>
	public UnityEvent OnPlayerKicked = new UnityEvent();

	/// <summary>
	/// A non-null view means the inbox is open. IsOpen, OpenView and Close all test this field.
	/// </summary>
	private GameObject inboxView;
	private rInbox inboxRef;
	private Tab currentTab = Tab.Messages;
	/// <summary>
	/// The id of the entry in the detail panel, which ReplyToEntry reads. CloseEntry and Close
	/// clear it.
	/// </summary>
	private string openEntryId;
	/// <summary>
	/// System news ids are list indexes as strings, for example "0" for the first item.
	/// </summary>
	private List<object> systemNews = new List<object>();
	/// <summary>
	/// The poll replaces the news, so the ones read are remembered here (for the loaded player).
	/// </summary>
	private HashSet<string> readNewsIds = new HashSet<string>();
	/// <summary>
	/// Compared by reference. A new PlayerData object makes LoadStartData load the start answer
	/// again.
	/// </summary>
	private mPlayer loadedPlayer;

	protected cInbox()
	{
	}

	public bool IsOpen
	{
		get { return inboxView != null; }
	}

	public Tab CurrentTab
	{
		get { return currentTab; }
	}

	#region Counts
	public int GetMessageUnreadCount()
	{
		return CountUnread(Messages);
	}

	public int GetNewsUnreadCount()
	{
		return CountUnread(News);
	}

	public int GetSystemNewsUnreadCount()
	{
		// Loads the start data first, so systemNews is filled before it is compared with the read
		// count.
		LoadStartData();
		if (Singleton<cData>.Instance.PlayerData == null)
		{
			return 0;
		}
		// For example, 5 system news with 3 read gives 2. Max keeps the result at 0 when the read
		// count is larger than the list.
		return Mathf.Max(0, systemNews.Count - Singleton<cData>.Instance.PlayerData.ReadSystemNewsCount);
	}

	private int CountUnread(Dictionary<string, object> entries)
	{
		int count = 0;
		foreach (KeyValuePair<string, object> entry in entries)
		{
			Dictionary<string, object> entryDict = entry.Value as Dictionary<string, object>;
			// Only dictionaries are counted, and only the presence of the read key matters, not
			// its value.
			if (entryDict != null && !entryDict.ContainsKey(kServer.MSG_READ))
			{
				count++;
			}
		}
		return count;
	}

	private Dictionary<string, object> Messages
	{
		get
		{
			LoadStartData();
			mPlayer player = Singleton<cData>.Instance.PlayerData;
			// A missing player or inbox yields a fresh empty dictionary, so callers can enumerate
			// without null checks. Anything written into it is not kept.
			return player != null && player.InboxMessages != null ? player.InboxMessages : new Dictionary<string, object>();
		}
	}

	private Dictionary<string, object> News
	{
		get
		{
			LoadStartData();
			mPlayer player = Singleton<cData>.Instance.PlayerData;
			if (player == null || player.News == null)
			{
				return new Dictionary<string, object>();
			}
			// Adds the read mark again to news that was read before the news dictionary was
			// replaced. Remembered ids that are not in the current news are skipped.
			foreach (string id in readNewsIds)
			{
				Dictionary<string, object> entry = GenericHelper.GetValue<string, object>(player.News, id) as Dictionary<string, object>;
				if (entry != null)
				{
					entry[kServer.MSG_READ] = true;
				}
			}
			return player.News;
		}
	}

	/// <summary>
	/// Takes the messages, news and system news of the start answer, once for each player data.
	/// </summary>
	private void LoadStartData()
	{
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		// Returns when the same player object was already loaded, so the start answer is applied
		// only once per player.
		if (player == null || player == loadedPlayer)
		{
			return;
		}
		loadedPlayer = player;
		// The read news ids are cleared even when there is no start answer below.
		readNewsIds.Clear();
		Dictionary<string, object> startDict = Singleton<cLoading>.Instance.ecResponseDict;
		if (startDict == null)
		{
			return;
		}
		AddMessages(GenericHelper.GetDictionary(kServer.GSI_PM_DATA, startDict));
		Dictionary<string, object> news = GenericHelper.GetDictionary(kServer.GSI_NEWS, startDict);
		// News from the start answer is used only when the player has no news yet, so news already
		// held is not overwritten.
		if (news != null && (player.News == null || player.News.Count == 0))
		{
			player.News = news;
		}
		List<object> startSystemNews = GenericHelper.GetList(kServer.GSI_SYSTEM_NEWS_CONTENTS, startDict);
		// A start answer without system news leaves an empty list rather than null.
		systemNews = startSystemNews ?? new List<object>();
	}

	/// <summary>
	/// New messages are added; those already held keep their read mark.
	/// </summary>
	private void AddMessages(Dictionary<string, object> messages)
	{
		if (messages == null)
		{
			return;
		}
		Dictionary<string, object> inbox = Singleton<cData>.Instance.PlayerData.InboxMessages;
		foreach (KeyValuePair<string, object> message in messages)
		{
			// For example, an id that is already held and marked read stays as it is, and the
			// incoming unread copy is dropped.
			if (!inbox.ContainsKey(message.Key))
			{
				inbox.Add(message.Key, message.Value);
			}
		}
		// NewMailCount is counted again over the whole inbox, not only over the added messages.
		Singleton<cData>.Instance.PlayerData.NewMailCount = CountUnread(inbox);
	}
	#endregion

	#region View
	public void OpenView()
	{
		if (inboxView != null)
		{
			return;
		}
		LoadStartData();
		inboxView = Object.Instantiate(Resources.Load(LAYOUT)) as GameObject;
		inboxView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		inboxView.transform.localPosition = Vector3.zero;
		inboxView.transform.localScale = Vector3.one;
		inboxRef = inboxView.GetComponent<rInbox>();
		// Close is the stack's callback, and it undoes this setup by enabling the HUD and closing
		// the chat.
		Singleton<cViewStack>.Instance.PushView(inboxView, Close, ViewScreen.FullScreen);
		Singleton<cHUD>.Instance.DisableHud();
		Singleton<cChat>.Instance.HideChatPanel();

		Singleton<cLocale>.Instance.SetLabelString("KEY_INBOX", inboxRef.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REPLY", inboxRef.replyBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_MESSAGES", inboxRef.emptyLbl);
		// The tab is shown from the held data at once; the request below refreshes it when its
		// answer arrives.
		ShowTab(Tab.Messages);

		Singleton<cServer>.Instance.SendGetRequest(MESSAGES_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId, MessagesComplete, MessagesFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void MessagesComplete(Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> messages = GenericHelper.GetDictionary(kServer.GSI_PM_DATA, responseDict);
		// This must run before AddMessages, because a message counts as new only while its key is
		// not in the inbox yet. After merging, every message would look known.
		bool isKicked = HasNewKickMessage(messages);
		AddMessages(messages);
		List<object> newSystemNews = GenericHelper.GetList(kServer.GSI_SYSTEM_NEWS_CONTENTS, responseDict);
		// The system news is replaced only when the answer carries a list; otherwise the current
		// list stays.
		if (newSystemNews != null)
		{
			systemNews = newSystemNews;
		}
		// The answer can arrive after Close. In that case only the data and the HUD count are
		// updated.
		if (inboxRef != null)
		{
			ShowTab(currentTab);
		}
		Singleton<cHUD>.Instance.UpdateNewsCountNotification();
		if (isKicked)
		{
			PlayerKicked();
		}
	}

	/// <summary>
	/// A new message saying the player was kicked or the alliance disbanded, while the player
	/// still counts as a member.
	/// </summary>
	private bool HasNewKickMessage(Dictionary<string, object> messages)
	{
		// Only a player with an alliance id can be kicked, so the check returns false otherwise.
		if (messages == null || string.IsNullOrEmpty(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId))
		{
			return false;
		}
		Dictionary<string, object> inbox = Singleton<cData>.Instance.PlayerData.InboxMessages;
		foreach (KeyValuePair<string, object> message in messages)
		{
			string type = GenericHelper.GetString(kServer.GSI_PM_TYPE, message.Value as Dictionary<string, object>);
			if (!inbox.ContainsKey(message.Key) && (type == kServer.GSV_PM_GUILD_MEMBER_KICKED || type == kServer.GSV_PM_GUILD_DISBANDED))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The player is out of the alliance; OnPlayerKicked is raised once the dialog is answered.
	/// </summary>
	private void PlayerKicked()
	{
		if (Singleton<cAllianceManager>.Instance.showdisbandOrkickNotification)
		{
			// The flag is cleared before the dialog is shown, so the dialog appears once until
			// something sets the flag again.
			Singleton<cAllianceManager>.Instance.showdisbandOrkickNotification = false;
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_YOU_NOT_MEMBER_ANY_ALLIANCE",
				cCommonDialog.dialogButtonType.Ok, Singleton<cAllianceUtills>.Instance.AllianceDisbandedOrPlayerKicked);
		}
	}

	public void MessagesFailed()
	{
	}

	/// <summary>
	/// Lists a tab's entries, newest first. Showing the system news counts them as read.
	/// </summary>
	public void ShowTab(Tab tab)
	{
		if (inboxRef == null)
		{
			return;
		}
		currentTab = tab;
		// Switching tabs closes any open entry detail.
		CloseEntry();
		if (tab == Tab.SystemNews)
		{
			// Showing this tab sets the read count to the current count. For example, 4 system
			// news make the unread count 0.
			Singleton<cData>.Instance.PlayerData.ReadSystemNewsCount = systemNews.Count;
		}

		// The list is rebuilt from scratch each time.
		NGUITools.DestroyChildren(inboxRef.grid.transform);
		List<string> ids = EntryIds(tab);
		foreach (string id in ids)
		{
			GameObject cell = Object.Instantiate(Resources.Load(CELL_LAYOUT)) as GameObject;
			cell.transform.parent = inboxRef.grid.transform;
			cell.transform.localPosition = Vector3.zero;
			cell.transform.localScale = Vector3.one;
			cell.name = CELL_LAYOUT + "_" + id;
			rInboxCell cellRef = cell.GetComponent<rInboxCell>();
			Dictionary<string, object> entry = GetEntry(tab, id);
			cellRef.entryId = id;
			cellRef.titleLbl.text = EntryTitle(tab, entry);
			cellRef.fromLbl.text = EntrySender(tab, entry);
			cellRef.timeLbl.text = EntryTime(tab, entry);
			// System news never shows an unread icon; their unread state lives only in the read
			// count.
			cellRef.unreadIcon.SetActive(tab != Tab.SystemNews && !entry.ContainsKey(kServer.MSG_READ));
		}
		inboxRef.grid.Reposition();
		inboxRef.scroll.ResetPosition();
		inboxRef.emptyLbl.gameObject.SetActive(ids.Count == 0);
		UpdateTabLabels();
		Singleton<cHUD>.Instance.UpdateNewsCountNotification();
	}

	private void UpdateTabLabels()
	{
		inboxRef.messagesTabLbl.text = WithCount("KEY_MESSAGES", GetMessageUnreadCount());
		inboxRef.newsTabLbl.text = WithCount("KEY_NEWS", GetNewsUnreadCount());
		inboxRef.systemNewsTabLbl.text = WithCount("KEY_SYSTEM_NEWS", GetSystemNewsUnreadCount());
		// The tabs and labels arrays are indexed by the Tab value.
		UIButton[] tabs = { inboxRef.messagesTab, inboxRef.newsTab, inboxRef.systemNewsTab };
		UILabel[] labels = { inboxRef.messagesTabLbl, inboxRef.newsTabLbl, inboxRef.systemNewsTabLbl };
		for (int i = 0; i < tabs.Length; i++)
		{
			if (i == (int)currentTab)
			{
				GenericHelper.SetSelectedTabTextColor(labels[i]);
			}
			else
			{
				GenericHelper.SetUnselectedTabTextColor(labels[i]);
			}
		}
	}

	private static string WithCount(string key, int count)
	{
		string text = Singleton<cLocale>.Instance.GetString(key);
		// A count of 3 gives the label text followed by " (3)", and a count of 0 gives the plain
		// text.
		return count > 0 ? text + " (" + count + ")" : text;
	}

	/// <summary>
	/// Shows an entry and marks it read.
	/// </summary>
	public void OpenEntry(string id)
	{
		if (inboxRef == null)
		{
			return;
		}
		Dictionary<string, object> entry = GetEntry(currentTab, id);
		if (entry == null)
		{
			return;
		}
		// The entry dictionary is marked in place. A news id is also remembered below, so the mark
		// survives when the news dictionary is replaced.
		entry[kServer.MSG_READ] = true;
		if (currentTab == Tab.News)
		{
			readNewsIds.Add(id);
		}
		if (currentTab == Tab.Messages)
		{
			// Only the messages tab feeds NewMailCount.
			Singleton<cData>.Instance.PlayerData.NewMailCount = CountUnread(Messages);
		}
		openEntryId = id;
		inboxRef.detailTitleLbl.text = EntryTitle(currentTab, entry);
		inboxRef.detailFromLbl.text = EntrySender(currentTab, entry);
		inboxRef.detailBodyLbl.text = EntryBody(currentTab, entry);
		// Reply is offered only for a message with a non-empty sender.
		inboxRef.replyBtn.SetActive(currentTab == Tab.Messages && !string.IsNullOrEmpty(EntrySender(currentTab, entry)));
		inboxRef.detailGrp.SetActive(true);

		// Inactive cells are included. The icon is cleared without rebuilding the list.
		foreach (rInboxCell cell in inboxRef.grid.GetComponentsInChildren<rInboxCell>(true))
		{
			if (cell.entryId == id)
			{
				cell.unreadIcon.SetActive(false);
			}
		}
		UpdateTabLabels();
		Singleton<cHUD>.Instance.UpdateNewsCountNotification();
	}

	public void CloseEntry()
	{
		openEntryId = null;
		if (inboxRef != null)
		{
			inboxRef.detailGrp.SetActive(false);
		}
	}

	public void ReplyToEntry()
	{
		// A reply needs an open entry on the messages tab.
		if (openEntryId == null || currentTab != Tab.Messages)
		{
			return;
		}
		Dictionary<string, object> entry = GetEntry(currentTab, openEntryId);
		if (entry != null)
		{
			NewMessage(EntrySender(currentTab, entry));
		}
	}

	/// <summary>
	/// The message form, addressed to the player (empty for a new message to anyone).
	/// </summary>
	public void NewMessage(string username)
	{
		Singleton<cSendAllianceMessage>.Instance.Open(username, false);
	}

	public void Close()
	{
		if (inboxView == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(inboxView);
		Object.Destroy(inboxView);
		inboxView = null;
		inboxRef = null;
		openEntryId = null;
		Singleton<cHUD>.Instance.EnableHud();
		Singleton<cChat>.Instance.CloseChatPanel();
		Singleton<cHUD>.Instance.UpdateNewsCountNotification();
	}
	#endregion

	#region Entries
	private List<string> EntryIds(Tab tab)
	{
		List<string> ids = new List<string>();
		if (tab == Tab.SystemNews)
		{
			// Listed in reverse list order. For example, 3 items give the ids 2, 1 and 0.
			for (int i = systemNews.Count - 1; i >= 0; i--)
			{
				ids.Add(i.ToString());
			}
			return ids;
		}
		Dictionary<string, object> entries = tab == Tab.Messages ? Messages : News;
		foreach (KeyValuePair<string, object> entry in entries)
		{
			// Values that are not dictionaries get no cell.
			if (entry.Value is Dictionary<string, object>)
			{
				ids.Add(entry.Key);
			}
		}
		// Comparing b with a sorts by descending timestamp, so the newest entry comes first.
		ids.Sort(delegate(string a, string b) {
			return EntryTimestamp(tab, GetEntry(tab, b)).CompareTo(EntryTimestamp(tab, GetEntry(tab, a)));
		});
		return ids;
	}

	private Dictionary<string, object> GetEntry(Tab tab, string id)
	{
		if (tab == Tab.SystemNews)
		{
			int index;
			// The id is parsed back into a list index. A non-number or out-of-range id gives null.
			if (int.TryParse(id, out index) && index >= 0 && index < systemNews.Count)
			{
				return systemNews[index] as Dictionary<string, object>;
			}
			return null;
		}
		return GenericHelper.GetValue<string, object>(tab == Tab.Messages ? Messages : News, id) as Dictionary<string, object>;
	}

	private static int EntryTimestamp(Tab tab, Dictionary<string, object> entry)
	{
		// Messages use their own timestamp key; news and system news share the other one.
		return GenericHelper.GetInt(tab == Tab.Messages ? kServer.GSI_PM_TIME_STAMP : kServer.GSI_TIME_STAMP, entry);
	}

	private static string EntryTitle(Tab tab, Dictionary<string, object> entry)
	{
		if (tab == Tab.Messages)
		{
			string subject = GenericHelper.GetString(kServer.GSI_PM_SUBJECT, entry);
			return string.IsNullOrEmpty(subject) ? Singleton<cLocale>.Instance.GetString("KEY_NO_SUBJECT") : subject;
		}
		if (tab == Tab.News)
		{
			// The locale key is built from the news type. For example, type 3 looks up
			// KEY_NEWS_TYPE_3.
			return Singleton<cLocale>.Instance.GetString("KEY_NEWS_TYPE_" + GenericHelper.GetString(kServer.GSI_NEWS_TYPE, entry));
		}
		// A system news item without a title shows the generic system news text.
		return GenericHelper.GetString(kServer.GSI_TITLE, entry) ?? Singleton<cLocale>.Instance.GetString("KEY_SYSTEM_NEWS");
	}

	private static string EntrySender(Tab tab, Dictionary<string, object> entry)
	{
		if (tab == Tab.Messages)
		{
			return GenericHelper.GetString(kServer.GSI_SENDER_NAME, entry) ?? string.Empty;
		}
		if (tab == Tab.News)
		{
			return GenericHelper.GetString(kServer.GSI_USERNAME, entry) ?? string.Empty;
		}
		// System news has no sender, so it shows an empty From line.
		return string.Empty;
	}

	private static string EntryBody(Tab tab, Dictionary<string, object> entry)
	{
		return GenericHelper.GetString(tab == Tab.Messages ? kServer.GSI_PM_MESSAGE : kServer.GSI_MESSAGE, entry) ?? string.Empty;
	}

	private static string EntryTime(Tab tab, Dictionary<string, object> entry)
	{
		// Measured on the server's clock (the game timer), shown as the time that long before now.
		int timestamp = EntryTimestamp(tab, entry);
		// For example, a game timer of 10000 and a timestamp of 9400 give 600 seconds, shown as
		// ten minutes before now.
		int secondsAgo = Singleton<cData>.Instance.GameData.GameTimer - timestamp;
		// A timestamp of 0 or less shows no time. A timestamp ahead of the game timer is clamped
		// to 0 seconds ago.
		return timestamp > 0 ? (System.DateTime.UtcNow - System.TimeSpan.FromSeconds(Mathf.Max(0, secondsAgo))).ToAgoString() : string.Empty;
	}
	#endregion
}
