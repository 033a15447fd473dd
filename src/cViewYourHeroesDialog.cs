/*
 * Shows every hero the player owns as a grid of cards grouped by rarity, inside a dialog placed
 * under the HUD camera. Open builds the dialog, then LoadAllHeroesData rebuilds
 * allUserHeroesDataStructure, which has one bucket per rarity from 5 down to 1; each bucket holds
 * a flat hero list, a map of identical-hero groups and a champions list. Each hero goes into its
 * grade's bucket, each list is sorted by attack plus defense, and identical heroes are grouped.
 * PopulateHeroesScrollView then places a header per non-empty rarity and one card per group, four
 * to a row, and Close stops the coroutine and destroys the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cViewYourHeroesDialog: Singleton<cViewYourHeroesDialog>
{
	/// <summary>
	/// Public so eViewHeroesHeroCell can read the scroll view's position when a card is tapped; it
	/// is set again on each Open.
	/// </summary>
	public rViewYourHeroesDialog viewYourHeroesDialogRef;

    /// <summary>
    /// Keyed by rarity as a string, "5" down to "1"; each value is a dictionary with "list",
    /// "sortedHeroDictionary", "name" and "champions" entries, built in
    /// MakeAllUserHeroDataStructure.
    /// </summary>
    private Dictionary<string, object> allUserHeroesDataStructure;
    /// <summary>
    /// Prefabs loaded on first use by the Cached methods and reused for every card.
    /// </summary>
    private UnityEngine.Object heroCellObject;
    private UnityEngine.Object defaultHeroCellObject;
    private Dictionary<string, Texture> heroImageDictionary;
    private List<mHero> displayableList;
    private GameObject viewYourHeroesDialog;
    /// <summary>
    /// Kept so Close can stop population if it is still running.
    /// </summary>
    private Coroutine populateHeroesCoroutine;
    
    protected cViewYourHeroesDialog() {}
	
	public void Open() {
		// The view is pushed with Close as its callback and then parented. Local position and
		// scale are reset after parenting, so the dialog sits at the camera's origin at unit
		// scale.
		viewYourHeroesDialog = Instantiate(Resources.Load("ViewYourHeroesDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(viewYourHeroesDialog, Close, ViewScreen.Dialog);
		viewYourHeroesDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		viewYourHeroesDialog.transform.localPosition = Vector3.zero;
		viewYourHeroesDialog.transform.localScale = Vector3.one;
		
		viewYourHeroesDialogRef = viewYourHeroesDialog.GetComponent<rViewYourHeroesDialog>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_MY_HEROES", viewYourHeroesDialogRef.titleLabel);
        // Data must be rebuilt before the coroutine starts, because population reads
        // allUserHeroesDataStructure. The coroutine reaches no yield before its closing yield
        // break, so StartCoroutine runs it to completion inside this call.
        LoadAllHeroesData();
		populateHeroesCoroutine = StartCoroutine(PopulateHeroesScrollView());
	}

    private void LoadHeroTextures()
    {
        // Rebuilt on each call. The key joins hero ID and evolution, so heroes that share both use
        // one texture, supplied by the first such hero met.
        heroImageDictionary = new Dictionary<string, Texture>();

        foreach (mHero hero in displayableList)
        {
            string key = hero.HeroID.ToString() + "_" + hero.Evolution.ToString();

            if (!heroImageDictionary.ContainsKey(key))
            {
                heroImageDictionary.Add(key, hero.GetImageNameAccToEvolution());
            }
        }
    }

    public void LoadHeroDataForScroll(GameObject heroCell, int wrapIndex, int realIndex)
    {
 
    }

    private void LoadAllHeroesData()
    {
        // Starts from fresh empty buckets, so reopening the dialog never carries over heroes from
        // an earlier opening.
        MakeAllUserHeroDataStructure();
        
        // With no heroes the buckets stay empty and sorting is skipped; population then falls
        // through to the placeholder card.
        if (Singleton<cData>.Instance.PlayerData.HeroDictionary.Count > 0)
        {
            foreach (KeyValuePair<string, mHero> entry in Singleton <cData>.Instance.PlayerData.HeroDictionary)
            {
                AddHeroToDataStructure(entry.Value);
            }
            
            SortAllUserHeroDataStructure();
        }
    }
    
    /// <summary>
    /// Walks the rarities in insertion order, legendary first. A rarity with heroes gets a header
    /// cell, then one card per group of identical heroes. loadDefault stays true until any card is
    /// placed, and if no card is placed for any rarity, one placeholder card is shown.
    /// </summary>
    public IEnumerator PopulateHeroesScrollView()
    {
		bool loadDefault = true;
		int cardCount;
		int similarHeroCount;
		// Base row height; a section with heroes adds localHeightOffsetForCell (75), giving rows
		// of 305.
		int cellHeight = 230;
		int cellPositionY;
		// Grid origin: column X is -297 + slot * 205, and 98 is both the first row's Y and the
		// first section's top.
		int initialCellPositionX = -297;
		int initialCellPositionY = 98;
		int cellCount = 0;
		// Running top of the current section; after each non-empty rarity it moves down by whole
		// rows.
		int sectionPositionY = initialCellPositionY;
		
		foreach (KeyValuePair<string, object> entry in allUserHeroesDataStructure)
		{
			Dictionary<string, object> heroesDataForRarity = entry.Value as Dictionary<string, object>;
			// Both lookups are cast and used without a null check, so every bucket must carry
			// "list" and "sortedHeroDictionary" as MakeAllUserHeroDataStructure builds them.
			List<mHero> heroesList = GenericHelper.GetValue(heroesDataForRarity, "list") as List<mHero>;
			Dictionary<string, object> sortedHeroDictionary = GenericHelper.GetValue(heroesDataForRarity, "sortedHeroDictionary") as Dictionary<string, object>;
			rViewHeroesRarityCell viewHeroesRarityCell = null;
			var localHeightOffsetForCell = 0;
			
			if(heroesList.Count >  0)
			{
				// Only non-empty rarities add the extra 75 to their row height.
				localHeightOffsetForCell = 75;
				GameObject rarityNameCell = Instantiate(Resources.Load("ViewHeroesRarityCell")) as GameObject;
				rarityNameCell.transform.parent = viewYourHeroesDialogRef.scrollView.gameObject.transform;
				int cellPositionX = -300;
				// The header's Y comes from the running sectionPositionY. Card Y is offset from it
				// in LoadHeroCard by cardCount.
				int cellPositionY1 = sectionPositionY;
				rarityNameCell.transform.localPosition = new Vector3(cellPositionX, cellPositionY1, 0);
				rarityNameCell.transform.localScale = Vector3.one;
				viewHeroesRarityCell = rarityNameCell.GetComponent<rViewHeroesRarityCell>();
				rRarityNameCell rarityNameCellRef = rarityNameCell.GetComponent<rRarityNameCell>();
				
				// Bucket keys are rarity numbers as strings and are parsed back to pick the header
				// text and color; a key outside 1 to 5 matches no case and leaves both unset.
				int rarity = GenericHelper.IntValue(entry.Key);
				// Hidden first, so only the legendary case below can turn it back on.
				NGUITools.SetActive(rarityNameCellRef.championTag, false);

				switch(rarity)
				{
					case 1:
						rarityNameCellRef.rarityName.text = Localization.Localize("KEY_COMMON").ToLower();
						rarityNameCellRef.rarityBackground.color = new Color(0.431f, 0, 0.062f);
						break;
					case 2:
						rarityNameCellRef.rarityName.text = Localization.Localize("KEY_UNCOMMON").ToLower();
						rarityNameCellRef.rarityBackground.color = new Color(0.525f, 0.298f, 0.478f);
						break;
					case 3:
						rarityNameCellRef.rarityName.text = Localization.Localize("KEY_RARE").ToLower();
						rarityNameCellRef.rarityBackground.color = new Color(0.039f, 0.298f, 0.529f);
						break;
					case 4:
						rarityNameCellRef.rarityName.text = Localization.Localize("KEY_EPIC").ToLower();
						rarityNameCellRef.rarityBackground.color = new Color(0, 0.396f, 0.341f);
						break;
					case 5:
						rarityNameCellRef.rarityName.text = Localization.Localize("KEY_LEGENDARY").ToLower() + " ";
						rarityNameCellRef.rarityBackground.color = new Color(0.706f, 0, 0.4f);
						
						// The champion tag is shown only when the legendary bucket's champions
						// list has entries.
						List<mHero> heroesListForChampionTag = GenericHelper.GetValue(heroesDataForRarity, "champions") as List<mHero>;
						
						if(heroesListForChampionTag.Count > 0)
						{
							NGUITools.SetActive(rarityNameCellRef.championTag, true);
							Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPION", rarityNameCellRef.championTagLabel);
						}
						break;
				}
				
				cellCount++;
			}
			
			// Restarts for each rarity, so slots and rows count from the section's own top.
			cardCount = 0;
			
			if (heroesList.Count > 0)
			{
				// One card per group of identical heroes, in the order the groups were first
				// added, which follows the strength-sorted list. The group's first hero stands for
				// all of them, and the group size becomes the card's count badge.
				foreach (KeyValuePair<string, object> sameHeroesEntry in sortedHeroDictionary)
				{
					List<mHero> sameHeroes = sameHeroesEntry.Value as List<mHero>;
					similarHeroCount = sameHeroes.Count;
					
					cellPositionY = sectionPositionY;
					cellCount++;
					LoadHeroCard(viewHeroesRarityCell, sameHeroes[0], initialCellPositionX, initialCellPositionY, cellPositionY, cellHeight + localHeightOffsetForCell, 0, similarHeroCount, cardCount); 
					
					cardCount++;
					
					loadDefault = false;
				}
				
				// Moves the section top down by the rows used, rounding up: 5 cards give (5 + 3) /
				// 4 = 2 rows, so the next section starts 2 * 305 = 610 lower.
				sectionPositionY -= ((cardCount + 3) / 4) * (cellHeight + localHeightOffsetForCell);
			}
		}
		
		// Still true only if no rarity placed any card.
		if (loadDefault)
		{
			// Slot 1 of the first row: X = -297 + 205 = -92 and Y = 98, using the plain 230 row
			// height.
			cardCount = 1;
			
			LoadDefaultHeroCard(initialCellPositionX, initialCellPositionY, cellHeight, cardCount);
		}
		yield break;
	}

    private void LoadDefaultHeroCard(int initialCellPositionX, 
                                        int initialCellPositionY,
                                        int cellHeight,
                                        int cardCount)
    {
        // Same four-column grid as LoadHeroCard, but the placeholder gets no hero data.
        int horizontal_slot = cardCount % 4;
        int vertical_slot = cardCount / 4;
        
        int cellPositionY = initialCellPositionY - (vertical_slot * cellHeight);
		
		GameObject cell = Instantiate(CachedDefaultHeroCellObject()) as GameObject;
		cell.transform.parent = viewYourHeroesDialogRef.scrollView.gameObject.transform;
		cell.transform.localPosition = new Vector3(initialCellPositionX + (horizontal_slot * 205), cellPositionY , 0);
		cell.transform.localScale = Vector3.one;
    }

    private void LoadHeroCard(rViewHeroesRarityCell viewHeroesRarityCell, 
                                mHero hero, 
                                int initialCellPositionX, 
                                int initialCellPositionY,
                                int cellPositionY,
                                int cellHeight, 
                                int cardNumber, 
                                int similarHeroCount,
                                int cardCount)
    {
        // Offsets the cellPositionY argument, the top of this rarity's section, by cardCount rows.
        // With a 305 row height (230 + 75) and a top of 98, cardCount 4 lands
        // at Y = 98 - 305 = -207.
        int horizontal_slot = cardCount % 4;
        int vertical_slot = cardCount / 4;
        cellPositionY = cellPositionY - (vertical_slot * cellHeight);
		
		GameObject cell = Instantiate(CachedHeroCellObject()) as GameObject;
		cell.transform.parent = viewYourHeroesDialogRef.scrollView.gameObject.transform;
		// Four columns 205 apart from the X origin, so slot 3 lands at -297 + 615 = 318. Cards are
		// parented under the scroll view.
		cell.transform.localPosition = new Vector3(initialCellPositionX + (horizontal_slot * 205), cellPositionY , 0);
		cell.transform.localScale = Vector3.one;
		
        // The cell prefab must carry rViewHeroesHeroCell; the group size goes to FillHeroCardData
        // as its count.
        rViewHeroesHeroCell heroCell = cell.GetComponent<rViewHeroesHeroCell>();
        FillHeroCardData(heroCell, hero, similarHeroCount);
    }
    
    /// <summary>
    /// Only turns elements on, so the champion slot, count badge, max tag and stars keep whatever
    /// state the prefab gives them when their condition fails.
    /// </summary>
    private void FillHeroCardData(rViewHeroesHeroCell viewHeroesHeroCellRef,
                                mHero hero,
                                int cardCount)
    {
        if (hero.IsChampion)
        {
			NGUITools.SetActive(viewHeroesHeroCellRef.championSlot.gameObject, true);
            // Colored by grade, with grade 1 at GLOW_COLORS index 0.
            viewHeroesHeroCellRef.championSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade-1];
            viewHeroesHeroCellRef.championTypeLabel.text = hero.GetChampionName();
        }

        // Here cardCount is the number of identical heroes; a badge such as "x3" appears only for
        // groups of two or more.
        if (cardCount > 1)
        {
        	NGUITools.SetActive(viewHeroesHeroCellRef.heroCountSlot.gameObject, true);
            viewHeroesHeroCellRef.countLabel.text = "x" + cardCount;
        }
        
        viewHeroesHeroCellRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade-1];
        
        // Order is 1-based like Grade, so order 1 uses ORDER_ICONS[0].
        viewHeroesHeroCellRef.orderIcon.spriteName = kHero.ORDER_ICONS[hero.Order-1];
        
        viewHeroesHeroCellRef.heroImage.mainTexture = hero.GetImageNameAccToEvolution();
        viewHeroesHeroCellRef.heroAttack.text = hero.Attack.ToString();
        viewHeroesHeroCellRef.heroDefense.text = hero.Defense.ToString();
        // Stored on the cell so a tap can open the detail view for this hero.
        viewHeroesHeroCellRef.hero = hero;

		// The max tag appears only when Level equals the hero's max level exactly.
		if (hero.Level == hero.GetMaxLevel())
		{
			NGUITools.SetActive(viewHeroesHeroCellRef.maxEnhancedTag.gameObject, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_MAX", viewHeroesHeroCellRef.maxEnhancedTagLabel);
		}

        // Turns on the first Evolution stars, so the cell's evolutionStarList must hold at least
        // as many entries as the highest evolution; evolution 0 shows none.
        for (int i =0; i < hero.Evolution; i++)
        {
	        NGUITools.SetActive(viewHeroesHeroCellRef.evolutionStarList[i].gameObject, true);
        }
        
    }

    private void MakeAllUserHeroDataStructure()
    {
        displayableList = new List<mHero>();
        
        // Any earlier structure is emptied and then replaced by a new dictionary, so each build
        // starts empty.
        if (allUserHeroesDataStructure != null && allUserHeroesDataStructure.Count > 0)
        {
            allUserHeroesDataStructure.Clear();
        }
		
        allUserHeroesDataStructure = new Dictionary<string, object>();
		
        //Legendary
        List<mHero> legendary = new List<mHero>();
		// Every rarity gets the same four entries: its flat list, its map of identical-hero
		// groups, its name key and its champions list.
		Dictionary<string, object> sortedLegendaryHeroes = new Dictionary<string, object>();
        Dictionary<string, object> legendaryData = new Dictionary<string, object>();
        List<mHero> legendaryChampions = new List<mHero>();
        legendaryData.Add("list", legendary);
        legendaryData.Add("sortedHeroDictionary", sortedLegendaryHeroes);
        legendaryData.Add("name", "KEY_LEGENDARY");
        legendaryData.Add("champions", legendaryChampions);
        
        // Added legendary first and common last. The keys are rarity numbers as strings, matched
        // against hero Grade in AddHeroToDataStructure.
        allUserHeroesDataStructure.Add(5.ToString(), legendaryData);
        
        //Epic
        List<mHero> epic = new List<mHero>();
        Dictionary<string, object> epicSortedHeroes = new Dictionary<string, object>();
        Dictionary<string, object> epicData = new Dictionary<string, object>();
		List<mHero> epicChampions = new List<mHero>();
        epicData.Add("list", epic);
        epicData.Add("sortedHeroDictionary", epicSortedHeroes);
        epicData.Add("name", "KEY_EPIC");
        epicData.Add("champions", epicChampions);
		
        allUserHeroesDataStructure.Add(4.ToString(), epicData);
		
        //Rare
        List<mHero> rare = new List<mHero>();
        Dictionary<string, object> rareSortedHeroes = new Dictionary<string, object>();
        Dictionary<string, object> rareData = new Dictionary<string, object>();
        List<mHero> rareChampions = new List<mHero>();
        rareData.Add("list", rare);
        rareData.Add("sortedHeroDictionary", rareSortedHeroes);
        rareData.Add("name", "KEY_RARE");
        rareData.Add("champions", rareChampions);
		
        allUserHeroesDataStructure.Add(3.ToString(), rareData);
		
        //Uncommon
        List<mHero> uncommon = new List<mHero>();
        Dictionary<string, object> uncommonSortedHeroes = new Dictionary<string, object>();
        Dictionary<string, object> uncommonData = new Dictionary<string, object>();
        List<mHero> uncommonChampions = new List<mHero>();
        uncommonData.Add("list", uncommon);
        uncommonData.Add("sortedHeroDictionary", uncommonSortedHeroes);
        uncommonData.Add("name", "KEY_UNCOMMON");
        uncommonData.Add("champions", uncommonChampions);
        
        allUserHeroesDataStructure.Add(2.ToString(), uncommonData);
		
        //Common
        List<mHero> common = new List<mHero>();
        Dictionary<string, object> commonSortedHeroes = new Dictionary<string, object>();
        Dictionary<string, object> commonData = new Dictionary<string, object>();
        List<mHero> commonChampions = new List<mHero>();
        commonData.Add("list", common);
        commonData.Add("sortedHeroDictionary", commonSortedHeroes);
        commonData.Add("name", "KEY_COMMON");
        commonData.Add("champions", commonChampions);
        
        allUserHeroesDataStructure.Add(1.ToString(), commonData);
    }

    private void SortAllUserHeroDataStructure()
    {
        foreach (KeyValuePair<string, object> entry in allUserHeroesDataStructure)
        {
            Dictionary<string, object> heroesDataForRarity = entry.Value as Dictionary<string, object>;
            List<mHero> heroesList = GenericHelper.GetValue(heroesDataForRarity, "list") as List<mHero>;

            // Each rarity's list is sorted in place before grouping, so groups are created in the
            // order of their strongest member.
            GetSortedListOnSumOfTwoValues(heroesList);
            
            Dictionary<string, object> sortedHeroDictionary = GenericHelper.GetValue(heroesDataForRarity, "sortedHeroDictionary") as Dictionary<string, object>;
            
            foreach (mHero hero in heroesList)
            {
                string catalog = string.Empty;
                
                if (hero.IsChampion)
                {
                    // Identical heroes share hero ID, experience and evolution, and champions also
                    // share champion type. Hero 12 with 300 exp at evolution 2 keys as "12_300_2",
                    // while a champion with the same values gets a longer key and its own card.
                    catalog = hero.HeroID.ToString() + "_" + hero.Exp.ToString() + "_" + hero.Evolution.ToString() + "_" + hero.ChampionType.ToString();
                }
                else
                {
                    catalog = hero.HeroID.ToString() + "_" + hero.Exp.ToString() + "_" + hero.Evolution.ToString();
                }
                
                // A null result is taken as a new key and the hero starts a group; otherwise it
                // joins the existing group and raises that card's count.
                List<mHero> sameHeroesList = GenericHelper.GetValue(sortedHeroDictionary, catalog) as List<mHero>;

                
                if (sameHeroesList != null)
                {
                    sameHeroesList.Add(hero);
                }
                else
                {
                    sameHeroesList = new List<mHero>();
                    sameHeroesList.Add(hero);
                    sortedHeroDictionary.Add(catalog, sameHeroesList);
                }
            }
        }
    }

    private void AddHeroToDataStructure(mHero hero)
    {
        // Picks the bucket whose key parses to the hero's Grade and stops there; a grade outside 1
        // to 5 matches no bucket, so that hero gets no card.
        foreach (KeyValuePair<string, object> entry in allUserHeroesDataStructure)
        {
            if (GenericHelper.IntValue(entry.Key) == hero.Grade)
            {
                Dictionary<string, object> heroesDataForRarity = entry.Value as Dictionary<string, object>;
                List<mHero> heroesList = GenericHelper.GetValue(heroesDataForRarity, "list") as List<mHero>;
                heroesList.Add(hero);
                break;
            }
        }
    }
    
    /// <summary>
    /// Loaded on first use and reused for every later placeholder.
    /// </summary>
    public UnityEngine.Object CachedDefaultHeroCellObject()
    {
        if(defaultHeroCellObject == null)
        {
            defaultHeroCellObject = Resources.Load("DefaultSelectorScreenCard");
        }
        return defaultHeroCellObject;
    }

    /// <summary>
    /// Loaded on first use and reused for every hero card.
    /// </summary>
    private UnityEngine.Object CachedHeroCellObject()
    {
        if(heroCellObject == null)
        {
            heroCellObject = Resources.Load("ViewHeroesHeroCell");
        }
        return heroCellObject;
    }

    private void GetSortedListOnSumOfTwoValues(List<mHero> list)
    {
        // Sorts in place with the highest attack plus defense first, so 50/30 (80) goes ahead of
        // 40/35 (75). List.Sort is not stable, so equal sums can come out in either order.
        list.Sort((a, b) => (b.Attack + b.Defense).CompareTo(a.Attack + a.Defense));
    }
    
    public void Close()
    {
        // Stops population before the dialog it fills is destroyed, then clears the handle.
        if (populateHeroesCoroutine != null)
        {
            StopCoroutine(populateHeroesCoroutine);
            populateHeroesCoroutine = null;
        }
        
        // Pops the view, then destroys the dialog through the ref component, which sits on the
        // dialog object itself.
        Singleton<cViewStack>.Instance.PopView(viewYourHeroesDialog);
        viewYourHeroesDialog = null;
        
        Destroy(viewYourHeroesDialogRef.gameObject);
    }
}
