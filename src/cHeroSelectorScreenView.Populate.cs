using System.Collections;
using System.Collections.Generic;

public partial class cHeroSelectorScreenView
{
	/// <summary>
	/// Lays out one card per group of identical heroes, rarity by rarity (legendary first), four
	/// to a row, then the default card in the next slot. Everything is placed before the first
	/// yield, so the cards exist as soon as the coroutine has started.
	/// </summary>
	public IEnumerator PopulateHeroesScrollView()
	{
		int initialCellPositionX = -307;
		int initialCellPositionY = 170;
		int cellHeight = 230;
		int cardCount = 0;

		Dictionary<string, object> allUserHeroesDataStructure = Singleton<cHeroSelectorScreen>.Instance.AllUserHeroesDataStructure;
		foreach (KeyValuePair<string, object> entry in allUserHeroesDataStructure)
		{
			Dictionary<string, object> heroesDataForRarity = entry.Value as Dictionary<string, object>;
			Dictionary<string, object> sortedHeroDictionary = GenericHelper.GetValue<string, object>(heroesDataForRarity, "sortedHeroDictionary") as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> sameHeroesEntry in sortedHeroDictionary)
			{
				List<mHero> sameHeroes = sameHeroesEntry.Value as List<mHero>;
				LoadHeroCard(null, sameHeroes[0], initialCellPositionX, initialCellPositionY, 0, cellHeight, cardCount, sameHeroes.Count, cardCount);
				cardCount++;
			}
		}

		bool noHeroes = cardCount == 0;
		NGUITools.SetActive(heroSelectorRef.noHeroesAvailableBackground.gameObject, noHeroes);
		if (noHeroes)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_NO_HEROES_AVAILABLE", heroSelectorRef.noHeroesAvailableLabel);
		}
		LoadDefaultHeroCard(initialCellPositionX, initialCellPositionY, cellHeight, cardCount);
		yield break;
	}
}
