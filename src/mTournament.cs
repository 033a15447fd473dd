using System.Collections.Generic;

/// <summary>
/// Tournament timing data. The times are ints read from the server.
/// </summary>
public class mTournament {
	private int startTime;
	private int duration;
	private int groupMemberCount;
	private int nextCycleDuration;
	private int tournamentRemainingTime;
	private int timeToNextTournament;
	private int lastLeaderboardCloseTime;

	private Dictionary<string, object> nameDictionary;
	private Dictionary<string, object> descriptionDictionary;

	public mTournament(Dictionary<string, object> tournamentDictionary) {
		UpdateTournamentItems(tournamentDictionary);
		// This overwrites the game timer value set in UpdateTournamentItems with 0.
		lastLeaderboardCloseTime = 0;
	}

	/// <summary>
	/// Gets the time of tournament start.
	/// </summary>
	/// <value>The start time.</value>
	public int StartTime { get { return startTime; } }

	/// <summary>
	/// Gets the tournament duration.
	/// </summary>
	/// <value>The duration.</value>
	public int Duration { get { return duration; } }

	/// <summary>
	/// Gets the group member count.
	/// </summary>
	/// <value>The group member count.</value>
	public int GroupMemberCount { get { return groupMemberCount; } }

	/// <summary>
	/// Gets the cycle duration of the next Tournament.
	/// </summary>
	/// <value>The next cycle duration.</value>
	public int NextCycleDuration { get { return nextCycleDuration; } }

	/// <summary>
	/// Gets or sets the remaining time in tournament.
	/// </summary>
	/// <value>The tournament remaining time.</value>
	public int TournamentRemainingTime { get { return tournamentRemainingTime; } set { tournamentRemainingTime = value; } }

	/// <summary>
	/// Gets or sets the remaining time to next Tournament.
	/// </summary>
	/// <value>The time to next tournament.</value>
	public int TimeToNextTournament { get { return timeToNextTournament; } set { timeToNextTournament = value; } }
	
	/// <summary>
	/// Gets or sets the last leaderboard close time.
	/// </summary>
	/// <value>The last leaderboard close time.</value>
	public int LastLeaderboardCloseTime { get { return lastLeaderboardCloseTime; } set { lastLeaderboardCloseTime = value; } }

	/// <summary>
	/// Gets the name dictionary.
	/// </summary>
	/// <value>The name dictionary.</value>
	public Dictionary<string, object> NameDictionary { get { return nameDictionary; } }

	/// <summary>
	/// Gets the description dictionary.
	/// </summary>
	/// <value>The description dictionary.</value>
	public Dictionary<string, object> DescriptionDictionary { get { return descriptionDictionary; } }

	/// <summary>
	/// Records the current game timer as the close time each time fresh data is applied.
	/// </summary>
	public void UpdateTournamentItems(Dictionary<string, object> tournamentDictionary) {
		startTime					= GenericHelper.GetInt("i5011", tournamentDictionary);
		duration					= GenericHelper.GetInt("i5013", tournamentDictionary);
		groupMemberCount			= GenericHelper.GetInt("i5015", tournamentDictionary);
		nextCycleDuration			= GenericHelper.GetInt("i5016", tournamentDictionary);
		tournamentRemainingTime		= GenericHelper.GetInt("i3473", tournamentDictionary);
		timeToNextTournament        = GenericHelper.GetInt("i3474", tournamentDictionary);
		lastLeaderboardCloseTime = Singleton<cData>.Instance.GameData.GameTimer;

		nameDictionary				= GenericHelper.GetDictionary("i3434", tournamentDictionary);
		descriptionDictionary		= GenericHelper.GetDictionary("i3435", tournamentDictionary);

		// A remaining time of -1 clears the result-shown flag and saves it to prefs, so the result
		// can be shown again. The check only runs when the flag is set.
		if (tournamentRemainingTime == -1 && Singleton<cData>.Instance.GameData.IsTournamentResultShown) {
			Singleton<cData>.Instance.GameData.IsTournamentResultShown = false;
			Singleton<cPlayerPrefs>.Instance.IsTournamentResultShown = Singleton<cData>.Instance.GameData.IsTournamentResultShown;
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
		}
	}

	/// <summary>
	/// Is tournament timer is remaining.
	/// </summary>
	/// <returns><c>true</c>, if tournament time is remaining, <c>false</c> otherwise.</returns>
	public bool isTimeRemaining() {
		// Both 0 and -1 count as no time left.
		if (tournamentRemainingTime > 0) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Is the time remaining to start next tournament.
	/// </summary>
	/// <returns><c>true</c>, if time to next tournament remaining, <c>false</c> otherwise.</returns>
	public bool isTimeToNextTournamentRemaining() {
		if (timeToNextTournament > 0) {
			return true;
		}
		return false;
	}
}
