/*
 * Represents one row of an event leaderboard, built from a player dictionary: level, position,
 * sigil id, name, score, current league and alliance name. Only UserPosition and Score can change
 * after construction; every other value is read-only.
 */
using UnityEngine;
using System.Collections.Generic;

public class mEventLeaderboard {
	#region Member Variables
	private int level;
	private int userPosition;
	private int sigilID;
	private string playerName, allianceName, currentLeague;
	private int score;

	#endregion
	
	#region Member Properties
	public int Level
	{
		get
		{
			return level;
		}
	}
	
	public int UserPosition
	{
		get
		{
			return userPosition;
		}
		set
		{
			userPosition = value;
		}
	}
	
	public int SigilID
	{
		get
		{
			return sigilID;
		}
	}
	
	public string PlayerName
	{
		get
		{
			return playerName;
		}
	}

	public string AllianceName
	{
		get
		{
			return allianceName;
		}
	}

	public string CurrentLeague
	{
		get
		{
			return currentLeague;
		}
	}
	
	public int Score
	{
		get
		{
			return score;
		}
		set
		{
			score = value;
		}
	}
	#endregion

	#region Constructors
	public mEventLeaderboard (Dictionary<string, object> playerDataDictionary)
	{
		level = GenericHelper.GetInt("i28", playerDataDictionary);
		userPosition = GenericHelper.GetInt ("i3471", playerDataDictionary);
		sigilID = GenericHelper.GetInt("i3457", playerDataDictionary);
		playerName = GenericHelper.GetString("i31",playerDataDictionary);
		// The localized no-alliance text from cLocale is set first, and the check below may
		// replace it.
		allianceName = Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE");
		// Score is assigned through its setter, unlike the other fields, but the setter only
		// stores the value.
		Score = GenericHelper.GetInt ("i3379", playerDataDictionary);
		currentLeague = GenericHelper.GetString("i3461", playerDataDictionary);
		
		// A name that is missing (null) or empty keeps the fallback.
		if(!string.IsNullOrEmpty(GenericHelper.GetString("i452",playerDataDictionary))) {
			allianceName = GenericHelper.GetString("i452",playerDataDictionary);
		} 
	}
	#endregion
}
