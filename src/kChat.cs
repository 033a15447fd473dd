using UnityEngine;

public class kChat
{
	/// <summary>
	/// The panel states under the names the older callers use.
	/// </summary>
	public static class ChatPanelSates
	{
		public const ChatPanelState ChatHidden = ChatPanelState.Hidden;
		public const ChatPanelState ChatClosed = ChatPanelState.Closed;
		public const ChatPanelState ChatOpen = ChatPanelState.Open;
	}

	public static readonly Color USERNAME_COLOR = new Color(0.9490196f, 0.7372549f, 0.29803923f, 1f);
	public static readonly Color IS_MINE_USERNAME_COLOR = new Color(0.4f, 0.8f, 0.3f, 1f);
	public static readonly Color ANNOUNCEMENT_COLOR = new Color(0.9490196f, 0.7372549f, 0.29803923f, 1f);

	public static readonly string[] ROMAN_NUMERALS = kLeaderboard.ROMAN_NUMERALS;

	/// <summary>
	/// Used when the game data gives no value.
	/// </summary>
	public const int DEFAULT_MAX_MESSAGE_COUNT = 50;
	public const float DEFAULT_POLL_INTERVAL = 5f;
	public const float INFO_CELL_SECONDS = 2f;

	// Cell layouts (Resources)
	public const string USER_CELL = "UserCell";
	public const string ALLIANCE_USER_CELL = "AllianceUserCell";
	public const string ALLIANCE_CELL = "AllianceCell";
	public const string GREETINGS_CELL = "GreetingsCell";
	public const string SYSTEM_CELL = "SystemCell";

	/// <summary>
	/// The child of the chat panel that holds the message cells.
	/// </summary>
	public const string MESSAGE_LIST = "messageList";

	public const string PREFS_LAST_ALLIANCE_MESSAGE_TIME = "LastAllianceMessageTime";

	// Reply keys
	public const string FIRST_REQUEST = "isFirstRequest";
	public const string GREETINGS_KEY = kServer.GSI_CHAT_ANNOUNCE_INTERVAL;
}
