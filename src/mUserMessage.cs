/*
 * Global chat message from a player, holding name, alliance name, sigil, level, VIP tier and
 * zero-based league indices beside the base id, text and timestamp. The JSON constructor follows
 * the alliance message's, but reads alliance name and sigil id instead of a rank title.
 */
using System;
using System.Collections.Generic;

public class mUserMessage : mChatMessage
{
	public mUserMessage (string messageId, string username, string allianceName, int level, int leagueNumber, int leagueDivision, int sigilId, int vipTier, string messageContent, DateTime timestamp, bool isMine) : base (messageId, messageContent, timestamp)
	{
		this.username = username;
		this.allianceName = allianceName;
		this.level = level;
		this.leagueNumber = leagueNumber;
		this.leagueDivision = leagueDivision;
		this.vipTier = vipTier;
		this.sigilId = sigilId;
		this.isMine = isMine;
	}

	/// <summary>
	/// messageId and isMine are not read from JSON and keep their defaults.
	/// </summary>
	public mUserMessage(Dictionary<string,object> jsonData)
	{
		// -1 remains only when the league id is missing from the leagues table; otherwise category
		// and division minus one are stored.
		leagueNumber = -1;
		username = JsonUtils.GetValue <string>(jsonData, "i31");
		allianceName = JsonUtils.GetValue <string>(jsonData, "i452");
		// Integer fields arrive as long and are cast to int, which truncates values outside int
		// range.
		sigilId = (int)JsonUtils.GetValue <long>(jsonData, "i3457");
		level = (int)JsonUtils.GetValue <long>(jsonData, "i28");
		vipTier = (int)JsonUtils.GetValue <long>(jsonData, "i3290");
		messageContent = JsonUtils.GetValue <string>(jsonData, "i371");
		
		long leagueId = JsonUtils.GetValue <long>(jsonData, "i3461");

		mLeague leagueItem = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, leagueId.ToString());
		if (leagueItem != null)
		{
			leagueNumber = leagueItem.Category - 1;
			leagueDivision = leagueItem.Division - 1;
		}
		
		double creationTimestamp = JsonUtils.GetValue <double>(jsonData, "i59");
		timestamp = GlobalUtils.ConvertFromUnixEpoch(creationTimestamp);
	}
	
	public override ChatMessageType messageType
	{
		get
		{
			return ChatMessageType.User;
		}
	}
	
	public string username;
	public string allianceName;
	public int level;
	public int vipTier;
	public bool isMine;
	public int sigilId;
	public int leagueNumber = 0;
	public int leagueDivision = 0;
}
