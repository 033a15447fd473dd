/*
 * Extends mLeagueRewardBase, which reads gems and stars from the dictionary, with a tournament id
 * and position supplied by the caller.
 */
using System.Collections.Generic;

public class mLeagueReward : mLeagueRewardBase {
	public string tournamentId;
	public int position;

	public mLeagueReward(Dictionary<string, object> leagueRewardDictionary, string tournamentId, int position) : base(leagueRewardDictionary) {
		this.tournamentId = tournamentId;
		this.position = position;
	}
}
