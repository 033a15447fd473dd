using System.Collections.Generic;

/// <summary>
/// A member of an alliance, as a row of the member lists shows it.
/// </summary>
public class mAllianceMemberInfo
{
	private string playerName;
	private int level;
	private int rank;
	private int honorPoints;

	public mAllianceMemberInfo(Dictionary<string, object> dict)
	{
		playerName = GenericHelper.GetString(kServer.GSI_USERNAME, dict);
		level = GenericHelper.GetInt(kServer.GSI_LEVEL, dict);
		rank = GenericHelper.GetInt(kServer.GSI_GUILD_RANK, dict);
		honorPoints = GenericHelper.GetInt(kServer.GSI_HONOUR_PT, dict);
		if (rank < kServer.GSV_GUILD_RANK_OWNER || rank > kServer.GSV_GUILD_RANK_DYNAMIC)
		{
			rank = kServer.GSV_GUILD_RANK_DYNAMIC;
		}
	}

	public string PlayerName { get { return playerName; } }

	public int Level { get { return level; } }

	/// <summary>
	/// 1 leader, 2 war chief, 3 member (kServer.GSV_GUILD_RANK_*).
	/// </summary>
	public int Rank { get { return rank; } set { rank = value; } }

	public int HonorPoints { get { return honorPoints; } }

	public string RankTitle
	{
		get { return Singleton<cAllianceUtills>.Instance.GetRankTitle(rank, honorPoints); }
	}

	public bool IsSelf
	{
		get { return ChatUtils.IsOwnUsername(playerName); }
	}
}
