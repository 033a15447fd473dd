/*
 * Builds mLeague objects from the raw league table in cData and stores each under its table key in
 * LeaguesData, replacing any earlier entry. Leagues whose badge image is missing from the catalog
 * have their bundle queued in cUpdates.updateImagesDict. A null table leaves everything unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class cLeagueHelper : Singleton<cLeagueHelper> {
	public void ParseData() {
		Dictionary<string, object> leagueTable = Singleton<cData>.Instance.GameData.LeagueTable;

		if(leagueTable==null) {
			return;
		}
		foreach(KeyValuePair<string, object> entry in leagueTable) {
			Dictionary<string, object> leagueDic = entry.Value as Dictionary<string, object>;
			Dictionary<string, object> ImageDic = GenericHelper.GetDictionary(kLeaderboard.IMAGE, leagueDic);
			// The ContainsKey check keeps Add from throwing when two leagues share a bundle, so
			// each bundle is queued once.
			if(!Singleton<cCatalog>.Instance.IsImageAvailable(GenericHelper.GetValue<string, object>(ImageDic, kLeaderboard.PREFAB_NAME).ToString()) && !Singleton<cUpdates>.Instance.updateImagesDict.ContainsKey(GenericHelper.GetValue<string, object>(ImageDic, kLeaderboard.BUNDLE_NAME).ToString())){
				Singleton<cUpdates>.Instance.updateImagesDict.Add(GenericHelper.GetValue<string, object>(ImageDic, kLeaderboard.BUNDLE_NAME).ToString(), GenericHelper.GetValue<string, object>(ImageDic, kLeaderboard.PREFAB_NAME).ToString());
			}
			mLeague mLeagueObj = new mLeague(leagueDic);
			Singleton<cData>.Instance.GameData.LeaguesData[entry.Key] = mLeagueObj;
		}
	}
}
