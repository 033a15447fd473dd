/// <summary>
/// Constants of the live-ops events: an event is announced, then started, then ended, as its start
/// and end times pass.
/// </summary>
public class kLiveOps
{
	public enum EventState
	{
		Announced,
		Started,
		Ended
	}

	/// <summary>
	/// With several events the HUD icon shows each in turn for this many seconds.
	/// </summary>
	public const float EVENT_ICON_CHANGE_INTERVAL = 4f;

	public const string EVENT_LEADERBOARD_VIEW = "EventLeaderboard";
	public const string EVENT_LEADERBOARD_CELL = "EventLeaderboardCell";

	/// <summary>
	/// Prize types of mEventPrize: gems and gold are counts, 3 a catalog item, 4 a hero.
	/// </summary>
	public const int PRIZE_TYPE_GEMS = 1;
	public const int PRIZE_TYPE_GOLD = 2;
	public const int PRIZE_TYPE_ITEM = 3;
	public const int PRIZE_TYPE_HERO = 4;
}
