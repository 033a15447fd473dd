/*
 * Alliance chat message carrying the sender's name, rank title, level, VIP tier and zero-based
 * league indices. One constructor takes the values directly; the other reads them from a JSON
 * dictionary, resolving the league through the leagues table and the rank title through
 * cAllianceUtills.
 */
using System;
using System.Collections.Generic;

public class mAllianceUserMessage : mChatMessage
{
	public mAllianceUserMessage (string messageId, string username, string rankTitle, int level, int leagueNumber, int leagueDivision, int vipTier, string messageContent, DateTime timestamp, bool isMine)
		: base (messageId, messageContent, timestamp)
	{
		this.username = username;
		this.rankTitle = rankTitle;
		this.level = level;
		this.leagueNumber = leagueNumber;
		this.leagueDivision = leagueDivision;
		this.vipTier = vipTier;
		this.isMine = isMine;
	}

	/// <summary>
	/// messageId and isMine are not read here and keep their defaults.
	/// </summary>
	public mAllianceUserMessage(Dictionary<string, object> jsonData)
	{
		// -1 remains only when the league id has no entry in the leagues table.
		leagueNumber = -1;
		
		username = JsonUtils.GetValue<string>(jsonData, "i31");
		// Numbers arrive as long and are narrowed to int; allianceId and the rank category serve
		// only to look up the rank title.
		int allianceId = (int)JsonUtils.GetValue<long>(jsonData, "i484");
		int customRankCategory = (int)JsonUtils.GetValue<long>(jsonData, "i3245");
		level = (int)JsonUtils.GetValue<long>(jsonData, "i28");
		vipTier = (int)JsonUtils.GetValue<long>(jsonData, "i3290");
		messageContent = JsonUtils.GetValue<string>(jsonData, "i371");
		long leagueId = JsonUtils.GetValue<long>(jsonData, "i3461");
		
		mLeague leagueItem = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, leagueId.ToString());
		if (leagueItem != null)
		{
			// Stored zero-based: category 3, division 1 becomes leagueNumber 2, leagueDivision 0.
			leagueNumber = leagueItem.Category - 1;
			leagueDivision = leagueItem.Division - 1;
		}
		
		rankTitle = Singleton<cAllianceUtills>.Instance.GetRankTitle(allianceId, customRankCategory);
		
		// The creation time is a Unix epoch value converted to DateTime.
		double creationTimestamp = JsonUtils.GetValue<double>(jsonData, "i59");
		timestamp = GlobalUtils.ConvertFromUnixEpoch(creationTimestamp);
	}

	public override ChatMessageType messageType
	{
		get
		{
			return ChatMessageType.Alliance;
		}
	}

	public string username;
	public string rankTitle;
	public int level;
	public int vipTier;
	public bool isMine;
	public int leagueNumber = 0;
	public int leagueDivision = 0;

}
