using System.Collections.Generic;

/// <summary>
/// One leaderboard row. An empty or missing alliance name is replaced by the localized no-alliance
/// text, so AllianceName is never empty.
/// </summary>
public class mLeaderboardPlayerData {
	private int level;
	private int honorpoints;
	private int leagueStars;
	private int userPosition;
	private int sigilID;

	private string playerName;
    private string allianceName;
    private string tournamentLeague;
    private string currentLeague;
    private string tournamentGroup;

	private mLeagueRewardBase leagueRewardBase;

	public mLeaderboardPlayerData(Dictionary<string, object> playerDataDictionary) { 
		level					= GenericHelper.GetInt("i28", playerDataDictionary);
		honorpoints				= GenericHelper.GetInt("i3245", playerDataDictionary);
		userPosition			= GenericHelper.GetInt("i3471", playerDataDictionary);
		// The reward base constructor accepts a null dictionary and leaves its values at 0.
		leagueRewardBase		= new mLeagueRewardBase(GenericHelper.GetDictionary("i3453", playerDataDictionary));
		leagueStars				= GenericHelper.GetInt("i3464", playerDataDictionary);
		sigilID					= GenericHelper.GetInt("i3457", playerDataDictionary);

		playerName				= GenericHelper.GetString("i31", playerDataDictionary);
		// The locale is read when the row is built, so a later change of language does not update
		// it.
		allianceName			= Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE");
		currentLeague = GenericHelper.GetString("i3461", playerDataDictionary);
		tournamentLeague		= GenericHelper.GetString("i3462", playerDataDictionary);
		tournamentGroup			= GenericHelper.GetString("i3463", playerDataDictionary);

		// The lookup runs twice; only a non-empty value replaces the default.
		if (!string.IsNullOrEmpty(GenericHelper.GetString("i452", playerDataDictionary))) {
			allianceName = GenericHelper.GetString("i452", playerDataDictionary);
		}
	}

	/// <summary>
	/// Gets the user level.
	/// </summary>
	/// <value>The level.</value>
	public int Level { get { return level; } }

	/// <summary>
	/// Gets the user's honor points.
	/// </summary>
	/// <value>The honorpoints.</value>
	public int Honorpoints { get { return honorpoints; } set { honorpoints = value; } }

	/// <summary>
	/// Gets the user's league stars in this tournament.
	/// </summary>
	/// <value>The league stars.</value>
	public int LeagueStars { get { return leagueStars; } set { leagueStars = value; } }

	/// <summary>
	/// Gets the user's position in his tournament group.
	/// </summary>
	/// <value>The user position.</value>
	public int UserPosition { get { return userPosition; } }

	/// <summary>
	/// Gets the sigil ID of user's alliance.
	/// </summary>
	/// <value>Sigil ID.</value>
	public int SigilID { get { return sigilID; } }

	/// <summary>
	/// Gets the user's name.
	/// </summary>
	/// <value>The user name.</value>
	public string PlayerName { get { return playerName; } }

	/// <summary>
	/// Gets the user's alliance name.
	/// </summary>
	/// <value>The alliance name.</value>
	public string AllianceName { get { return allianceName; } }

	/// <summary>
	/// Gets the user's tournament league, the league he started with.
	/// </summary>
	/// <value>The name of the tournament league.</value>
	public string TournamentLeague { get { return tournamentLeague; } }

	/// <summary>
	/// Gets the user's current league, the league he's currently in.
	/// </summary>
	/// <value>The name of the current league.</value>
	public string CurrentLeague { get { return currentLeague; } }

	/// <summary>
	/// Gets the tournament group.
	/// </summary>
	/// <value>The name of the tournament group.</value>
	public string TournamentGroup { get { return tournamentGroup; } }

	/// <summary>
	/// Gets the player's tournament reward base info.
	/// </summary>
	/// <value>Reward status.</value>
	public mLeagueRewardBase LeagueRewardBase { get { return leagueRewardBase; } }

}
