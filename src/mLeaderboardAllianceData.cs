using System.Collections.Generic;

/// <summary>
/// Top alliance entry parsed from a server dictionary keyed by short codes.
/// </summary>
public class mLeaderboardAllianceData {

	private string allianceID;
	private string allianceName;
	private int memberCount;
	private int allianceHonorPoints;
	private int sigilID;

	public mLeaderboardAllianceData(Dictionary<string, object> allianceDataDictionary) {
		allianceID				= GenericHelper.GetString("i451", allianceDataDictionary);
		allianceName            = GenericHelper.GetString("i452", allianceDataDictionary);
		memberCount				= GenericHelper.GetInt("i456", allianceDataDictionary);
		// Settable, unlike the other fields, so callers can update honor after parsing.
		allianceHonorPoints		= GenericHelper.GetInt("i3298", allianceDataDictionary);
		sigilID					= GenericHelper.GetInt("i3457", allianceDataDictionary);
	}

	/// <summary>
	/// Gets the alliance ID.
	/// </summary>
	/// <value>The Unique Id.</value>
	public string AllianceID { get { return allianceID; } }

	/// <summary>
	/// Gets the alliance name.
	/// </summary>
	/// <value>The alliance name.</value>
	public string AllianceName { get { return allianceName; } }

	/// <summary>
	/// Gets the member count.
	/// </summary>
	/// <value>The member count.</value>
	public int MemberCount { get { return memberCount; } }

	/// <summary>
	/// Gets or sets the alliance honor points.
	/// </summary>
	/// <value>The alliance honor points.</value>
	public int AllianceHonorPoints { get { return allianceHonorPoints; } set { allianceHonorPoints = value; } }

	/// <summary>
	/// Gets the alliance sigil ID.
	/// </summary>
	/// <value>Sigil ID.</value>
	public int SigilID { get { return sigilID; } }
}
