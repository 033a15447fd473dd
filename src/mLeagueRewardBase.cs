using System.Collections.Generic;

/// <summary>
/// Gems and stars stay at 0 when the dictionary is null.
/// </summary>
public class mLeagueRewardBase {
	private int gems;
	private int stars;

	public mLeagueRewardBase(Dictionary<string, object> leagueRewardDictionary) {
		if (leagueRewardDictionary != null) {
			gems					= GenericHelper.GetInt("i333", leagueRewardDictionary);
			stars					= GenericHelper.GetInt("i3468", leagueRewardDictionary);
		}
	}

	/// <summary>
	/// Gets the gems.
	/// </summary>
	/// <value>The gems.</value>
	public int Gems { get { return gems; } }

	/// <summary>
	/// Gets the stars.
	/// </summary>
	/// <value>The stars.</value>
	public int Stars { get { return stars; } }
}
