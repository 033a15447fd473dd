/*
 * Builds one alliance record from a server dictionary for the views. After reading, the id and
 * honor points can only be read, and the other fields can be edited.
 */
using System.Collections.Generic;

/// <summary>
/// An alliance as the search list, the info screen and the player's own alliance screen show it.
/// </summary>
public class mAllianceInfo
{
	private string allianceID;
	private string allianceName;
	private string description;
	private int memberCount;
	private string leaderName;
	private string status;
	private int sigilID;
	private int honorPoints;

	public mAllianceInfo(Dictionary<string, object> dict)
	{
		allianceID = GenericHelper.GetString(kServer.GSI_GUILD_ID, dict);
		allianceName = GenericHelper.GetString(kServer.GSI_GUILD_NAME, dict);
		// When GetString gives null, the description and leader name become the empty string. The
		// id and name are kept exactly as read, so they can still be null.
		description = GenericHelper.GetString(kServer.GSI_GUILD_DESC, dict) ?? string.Empty;
		memberCount = GenericHelper.GetInt(kServer.GSI_GUILD_MEMBER_COUNT, dict);
		leaderName = GenericHelper.GetString(kServer.GSI_GUILD_LEADER_NAME, dict) ?? string.Empty;
		// With no status sent, the alliance counts as open.
		status = GenericHelper.GetString(kServer.GSI_GUILD_STATUS, dict) ?? kServer.GUILD_STATUS_OPEN;
		sigilID = GenericHelper.GetInt(kServer.GSI_GUILD_SIGIL_ID, dict);
		honorPoints = GenericHelper.GetInt(kServer.GSI_GUILD_HONOUR_PT, dict);
		// A negative sigil id is clamped to 0, so -1 becomes 0. Zero and larger ids pass
		// unchanged.
		if (sigilID < 0)
		{
			sigilID = 0;
		}
	}

	public string AllianceID { get { return allianceID; } }

	public string AllianceName { get { return allianceName; } set { allianceName = value; } }

	public string Description { get { return description; } set { description = value; } }

	public int MemberCount { get { return memberCount; } set { memberCount = value; } }

	public string LeaderName { get { return leaderName; } set { leaderName = value; } }

	/// <summary>
	/// kServer.GUILD_STATUS_OPEN, _BY_REQUEST or _CLOSE.
	/// </summary>
	public string Status { get { return status; } set { status = value; } }

	public int SigilID { get { return sigilID; } set { sigilID = value; } }

	public int HonorPoints { get { return honorPoints; } }
}
