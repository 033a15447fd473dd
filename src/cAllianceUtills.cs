using System.Collections.Generic;

/// <summary>
/// Alliance helpers shared by the alliance screens, the HUD, the chat and the gifts: sigil sprite
/// names, rank titles, the supply send limit and the answer flags.
/// </summary>
public class cAllianceUtills : Singleton<cAllianceUtills>
{
	public const string SIGIL_SPRITE_PREFIX = "alliance_sigil_";
	public const int SIGIL_COUNT = 8;

	protected cAllianceUtills()
	{
	}

	/// <summary>
	/// Sigil ids run from 0; an id outside the set shows the first sigil.
	/// </summary>
	public string GetAllianceSigilName(int sigilId)
	{
		if (sigilId < 0 || sigilId >= SIGIL_COUNT)
		{
			sigilId = 0;
		}
		return SIGIL_SPRITE_PREFIX + sigilId;
	}

	/// <summary>
	/// Leader and war chief have fixed titles; a member's title comes from the alliance rank
	/// settings (entries from the third on), the first whose honour threshold the points reach.
	/// </summary>
	public string GetRankTitle(int rank, int honourPoints)
	{
		if (rank == kServer.GSV_GUILD_RANK_OWNER)
		{
			return Singleton<cLocale>.Instance.GetString("KEY_LEADER");
		}
		if (rank == kServer.GSV_GUILD_RANK_VP)
		{
			return Singleton<cLocale>.Instance.GetString("KEY_WAR_CHIEF");
		}
		Dictionary<string, object> rankSetting = GetMemberRankSetting(honourPoints);
		string title = rankSetting != null ? GenericHelper.GetString(kServer.GSI_GUILD_RANK_TITLE, rankSetting) : null;
		return Singleton<cLocale>.Instance.GetString(string.IsNullOrEmpty(title) ? "KEY_MEMBER" : title);
	}

	/// <summary>
	/// Supplies the player may send a day, by rank as for the open allowance.
	/// </summary>
	public int GetSupplyLimit()
	{
		mAlliance alliance = Singleton<cData>.Instance.PlayerData.AllianceInfo;
		List<object> ranks = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray;
		Dictionary<string, object> rankSetting = null;
		if (alliance.AllianceRank == kServer.GSV_GUILD_RANK_OWNER && ranks.Count > 0)
		{
			rankSetting = ranks[0] as Dictionary<string, object>;
		}
		else if (alliance.AllianceRank == kServer.GSV_GUILD_RANK_VP && ranks.Count > 1)
		{
			rankSetting = ranks[1] as Dictionary<string, object>;
		}
		else if (alliance.AllianceRank == kServer.GSV_GUILD_RANK_DYNAMIC)
		{
			rankSetting = GetMemberRankSetting(Singleton<cData>.Instance.PlayerData.HonourPts);
		}
		return rankSetting != null ? GenericHelper.GetInt(kServer.GSI_GUILD_RANK_SUPPLY_COUNT, rankSetting) : 0;
	}

	private Dictionary<string, object> GetMemberRankSetting(int honourPoints)
	{
		List<object> ranks = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray;
		for (int i = 2; i < ranks.Count; i++)
		{
			Dictionary<string, object> rankSetting = ranks[i] as Dictionary<string, object>;
			if (rankSetting != null && honourPoints >= GenericHelper.GetInt(kServer.GSI_GUILD_RANK_MIN_WPS, rankSetting))
			{
				return rankSetting;
			}
		}
		return null;
	}

	/// <summary>
	/// The server's flags are "5002" for true.
	/// </summary>
	public bool IsTrue(string key, Dictionary<string, object> dict)
	{
		return GenericHelper.GetString(key, dict) == kServer.GSV_RESULT_TRUE;
	}

	/// <summary>
	/// The server says the player belongs to no alliance any more: the alliance is dropped and
	/// every listener of a kick hears of it.
	/// </summary>
	public void AllianceDisbandedOrPlayerKicked()
	{
		Singleton<cData>.Instance.PlayerData.AllianceInfo = new mAlliance();
		Singleton<cAllianceManager>.Instance.showdisbandOrkickNotification = true;
		Singleton<cAllianceManager>.Instance.Close();
		Singleton<cInbox>.Instance.OnPlayerKicked.Invoke();
	}
}
