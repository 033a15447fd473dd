/*
 * Read-only shortcuts to the current player's profile held in cData, plus a username comparison
 * and a clock formatter; each getter reads live data on every access.
 */
using System;

public class ChatUtils
{
	public static string ownUsername {
		get {
			return cData.Instance.PlayerData.PlayerName;
		}
	}
	
	public static string ownAllainceName {
		get {
			return cData.Instance.PlayerData.AllianceInfo.AllianceName;
		}
	}
	
	public static string ownRankTitle {
		get {
			return cAllianceUtills.Instance.GetRankTitle(cData.Instance.PlayerData.AllianceInfo.AllianceRank, cData.Instance.PlayerData.HonourPts);
		}
	}
	
	/// <summary>
	/// Both league getters look up the player's current league in the game's league table and
	/// return its Category or Division minus one, so a Category of 1 gives 0.
	/// </summary>
	public static int ownLeagueNumber {
		get {
			return GenericHelper.GetValue<string, mLeague>(cData.Instance.GameData.LeaguesData, cData.Instance.PlayerData.CurrentLeague).Category - 1;
		}
	}
	
	public static int ownLeagueDivision {
		get {
			return GenericHelper.GetValue<string, mLeague>(cData.Instance.GameData.LeaguesData, cData.Instance.PlayerData.CurrentLeague).Division - 1;
		}
	}
	
	public static int ownSigilId {
		get {
			return cData.Instance.PlayerData.AllianceInfo.AllianceSigil;
		}
	}
	
	public static int ownLevel {
		get {
			return cData.Instance.PlayerData.Level;
		}
	}
	
	public static int ownVipTier {
		get {
			return cData.Instance.PlayerData.VipTier;
		}
	}
	
	public static int inputMessageCharacterLimit {
		get {
			return cData.Instance.GameData.ChatMaxLength;
		}
	}

	public static bool IsOwnUsername(string username)
	{
		return (username ==  cData.Instance.PlayerData.PlayerName);
	}
	
	/// <summary>
	/// Only the hours part below one day is shown: 3725 seconds gives "01h:02m:05s", and 90000
	/// seconds, which is 25 hours, gives "01h:00m:00s".
	/// </summary>
	public static string FormatTime(int seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		return string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
	}
}
