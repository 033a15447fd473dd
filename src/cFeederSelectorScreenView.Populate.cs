using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class cFeederSelectorScreenView
{
	/// <summary>
	/// Lays out one card per group of identical feeders, rarity by rarity (rare first), two to a
	/// row, then the default card. Everything is placed before the first yield, so Init can mark
	/// the already selected cards right after starting it.
	/// </summary>
	public IEnumerator PopulateHeroesScrollView()
	{
		int initialCellPositionX = -102;
		int initialCellPositionY = 170;
		int cellHeight = 230;
		int cardCount = 0;
		feederCardList = new List<GameObject>();

		Dictionary<string, object> allUserHeroesDataStructure = Singleton<cFeederSelectorScreen>.Instance.AllUserHeroesDataStructure;
		foreach (KeyValuePair<string, object> entry in allUserHeroesDataStructure)
		{
			Dictionary<string, object> heroesDataForRarity = entry.Value as Dictionary<string, object>;
			Dictionary<string, object> sortedHeroDictionary = GenericHelper.GetValue<string, object>(heroesDataForRarity, "sortedHeroDictionary") as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> sameHeroesEntry in sortedHeroDictionary)
			{
				List<mHero> sameHeroes = sameHeroesEntry.Value as List<mHero>;
				LoadFeederCard(null, sameHeroes, initialCellPositionX, initialCellPositionY, 0, cellHeight, cardCount, sameHeroes.Count, cardCount);
				cardCount++;
			}
		}

		bool noFeeders = cardCount == 0;
		NGUITools.SetActive(feederSelectorRef.noHeroesAvailableBackground.gameObject, noFeeders);
		if (noFeeders)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_NO_FEEDERS_AVAILABLE", feederSelectorRef.noHeroesAvailableLabel);
		}
		LoadDefaultHeroCard(initialCellPositionX, initialCellPositionY, cellHeight, cardCount);
		yield break;
	}
}
