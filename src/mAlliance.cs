using System.Collections.Generic;

/// <summary>
/// The player's own alliance, read from the player's server data. A player without an alliance
/// has a null id and name (the server sends none, or "5010").
/// </summary>
public class mAlliance
{
	protected string allianceId;
	protected string allianceName;
	protected int allianceRank;
	protected int allianceSigil;

	public mAlliance()
	{
		allianceId = null;
		allianceName = null;
		allianceRank = 0;
		allianceSigil = 0;
	}

	public mAlliance(Dictionary<string, object> dict)
	{
		allianceId = ValidValue(GenericHelper.GetString(kServer.GSI_GUILD_ID, dict));
		allianceName = ValidValue(GenericHelper.GetString(kServer.GSI_GUILD_NAME, dict));
		if (allianceId == null)
		{
			allianceName = null;
		}
		allianceRank = GenericHelper.GetInt(kServer.GSI_GUILD_RANK, dict);
		allianceSigil = GenericHelper.GetInt(kServer.GSI_GUILD_SIGIL_ID, dict);
	}

	/// <summary>
	/// The player's alliance after joining or creating one.
	/// </summary>
	public mAlliance(mAllianceInfo info, int rank)
	{
		allianceId = info.AllianceID;
		allianceName = info.AllianceName;
		allianceRank = rank;
		allianceSigil = info.SigilID;
	}

	private static string ValidValue(string value)
	{
		return (string.IsNullOrEmpty(value) || value == kServer.GSV_NONE) ? null : value;
	}

	public string AllianceId
	{
		get { return allianceId; }
		set { allianceId = value; }
	}

	public string AllianceName
	{
		get { return allianceName; }
		set { allianceName = value; }
	}

	/// <summary>
	/// 1 leader, 2 war chief, 3 member (kServer.GSV_GUILD_RANK_*).
	/// </summary>
	public int AllianceRank
	{
		get { return allianceRank; }
		set { allianceRank = value; }
	}

	public int AllianceSigil
	{
		get { return allianceSigil; }
		set { allianceSigil = value; }
	}
}
