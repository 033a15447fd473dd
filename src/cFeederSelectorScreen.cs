/*
 * Builds the pool of heroes that can be fed into the hero being enhanced, and tracks which of them
 * the player has picked, up to ten in total. Open stores the target hero and rebuilds the grouped
 * candidate structure through LoadFeederHeroes. It then copies any picks cEnhancePanel already
 * holds into selectedFeederDictionary, and only after that opens the view, which reads this state
 * through the properties at the end. Candidates are grouped by grade, sorted by strength, and
 * bucketed by a HeroID_Exp_Evolution key so identical heroes share one card; the same key indexes
 * the selections. FeederSelected and MultipleFeederSelected keep the running total that drives
 * cost and the count label, and Close or FeederSelectionDone hand control back to cEnhancePanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cFeederSelectorScreen : Singleton<cFeederSelectorScreen>
{
    protected cFeederSelectorScreen()
    {
    }

    /* Hero related data structure */
    Dictionary<string, object> allUserHeroesDataStructure = null;
    List<mHero> displayableList;

    /* Enhancement data structures */
    mHero heroToBeEnhanced;
    /// <summary>
    /// Maps a card's HeroID_Exp_Evolution key to the List&lt;mHero&gt; chosen from it; a key with a
    /// non-empty list means that card counts as selected.
    /// </summary>
    Dictionary<string, object> selectedFeederDictionary;
    /// <summary>
    /// Set only by ResetFeederSelection and cleared on each Open; Close passes it to cEnhancePanel
    /// so a reset can be told apart from a plain close.
    /// </summary>
    bool isReset;
    /// <summary>
    /// Sum of the list lengths stored in selectedFeederDictionary, kept in step by each add and
    /// remove; FeederSelected stops adding once it reaches 10.
    /// </summary>
    int totalSelectedCount;

    /* Opening methods */
    public void Open(mHero hero)
    {
        isReset = false;
        heroToBeEnhanced = hero;

        // heroToBeEnhanced must be set before this call, because the filter compares every hero
        // against it.
        LoadFeederHeroes();
        totalSelectedCount = 0;
        // Both branches start from a fresh dictionary; the else branch copies the panel's current
        // picks in, so reopening restores earlier choices and their count. Example: two entries
        // holding 2 and 3 heroes give totalSelectedCount 5.
        if (selectedFeederDictionary == null  || Singleton<cEnhancePanel>.Instance.EnhancementFeederDictionary.Count == 0)
        {
            selectedFeederDictionary = new Dictionary<string, object>();
        }
        else
        {
            selectedFeederDictionary = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> kvp in Singleton<cEnhancePanel>.Instance.EnhancementFeederDictionary)
            {
                selectedFeederDictionary.Add(kvp.Key, kvp.Value);
                List<mHero> list = kvp.Value as List<mHero>;
                totalSelectedCount = totalSelectedCount + list.Count;
            }
        }

        // The view opens last because its setup reads the structure, the selections and the count
        // built above.
        Singleton<cFeederSelectorScreenView>.Instance.Open();
    }

    public void Close()
    {
        // The reset flag goes to the enhance panel before the view is torn down.
        Singleton<cEnhancePanel>.Instance.FeedersForEnhancementResetOrClosed(isReset);
        Singleton<cFeederSelectorScreenView>.Instance.Close();
    }
    /* Hero related methods */
    private void LoadFeederHeroes()
    {
        if (allUserHeroesDataStructure != null && allUserHeroesDataStructure.Count > 0)
        {
            allUserHeroesDataStructure.Clear();
        }
        // A new dictionary is made on every call, so the grade keys added next never clash with
        // those of an earlier load.
        allUserHeroesDataStructure = new Dictionary<string, object>();
        MakeAllUserHeroDataStructure();
        // Champions, the target hero itself and heroes of grade 4 or 5 are skipped. A remaining
        // hero qualifies if its grade is below the target's, or equal to it with an evolution no
        // higher. Example: for a grade 3, evolution 1 target, any grade 1 or 2 hero qualifies, and
        // so does a grade 3 hero at evolution 0 or 1, but not one at evolution 2.
        foreach (KeyValuePair<string, mHero> kv in Singleton<cData>.Instance.PlayerData.HeroDictionary)
        {
            mHero hero = kv.Value as mHero;
            if (!(hero.IsChampion))
            {
                if (!(hero.HeroInstanceID.Equals(heroToBeEnhanced.HeroInstanceID)) && hero.Grade != 4 && hero.Grade != 5)
                {
                    if (hero.Grade < heroToBeEnhanced.Grade)
                    {
                        AddHeroToDataStructure(kv.Value);
                    }
                    else if (hero.Grade == heroToBeEnhanced.Grade && hero.Evolution <= heroToBeEnhanced.Evolution)
                    {
                        AddHeroToDataStructure(kv.Value);
                    }
                }
            }
        }
        // Sorting and bucketing run once, after every candidate has been added.
        SortAllUserHeroDataStructure();
    }

    // this method just establishes all required keys.
    private void MakeAllUserHeroDataStructure()
    {
        List<mHero> raretList = new List<mHero>();
        Dictionary<string, object> sortedRaretDict = new Dictionary<string, object>();

        Dictionary<string, object> valueRaretObj1 = new Dictionary<string, object>();
        valueRaretObj1.Add("list", raretList);
        valueRaretObj1.Add("sortedHeroDictionary", sortedRaretDict);
        valueRaretObj1.Add("name", gLocale.KEY_RARE);

        allUserHeroesDataStructure.Add(3.ToString(), valueRaretObj1);

        List<mHero> normalList = new List<mHero>();;
        Dictionary<string, object> sortedNormalDict = new Dictionary<string, object>();

        Dictionary<string, object> valueNormalObj1 = new Dictionary<string, object>();
        valueNormalObj1.Add("list", normalList);
        valueNormalObj1.Add("sortedHeroDictionary", sortedNormalDict);
        valueNormalObj1.Add("name", gLocale.KEY_UNCOMMON);

        allUserHeroesDataStructure.Add(2.ToString(), valueNormalObj1);

        List<mHero> commonList = new List<mHero>();;

        Dictionary<string, object> sortedCommonDict = new Dictionary<string, object>();

        Dictionary<string, object> valueCommonObj1 = new Dictionary<string, object>();
        valueCommonObj1.Add("list", commonList);
        valueCommonObj1.Add("sortedHeroDictionary", sortedCommonDict);
        valueCommonObj1.Add("name", gLocale.KEY_COMMON);

        allUserHeroesDataStructure.Add(1.ToString(), valueCommonObj1);
    }

    /// <summary>
    /// Within each grade, the list is sorted by strength first, and then heroes are grouped in that
    /// order. Heroes sharing HeroID, Exp and Evolution end up in one bucket and so become one card
    /// with a count; a difference in any of the three gives separate cards.
    /// </summary>
    private void SortAllUserHeroDataStructure()
    {
        foreach (KeyValuePair<string, object> kv in allUserHeroesDataStructure)
        {
            Dictionary<string, object> gradeObj = kv.Value as Dictionary<string, object>;
            List<mHero> list = GenericHelper.GetValue<string, object>(gradeObj, "list") as List<mHero>;
            GetSortedListOnSumOfTwoValues(list);
            Dictionary<string, object> sortedWithHeroId = GenericHelper.GetValue<string, object>(gradeObj, "sortedHeroDictionary") as Dictionary<string, object>;
            foreach (mHero hero in list)
            {
                // This key format must match the one built in FeederSelected,
                // MultipleFeederSelected and the view's SelectAlreadySelectedCards, or selections
                // will not line up with their cards.
                string key = hero.HeroID.ToString() + "_" + hero.Exp.ToString() +  "_" + hero.Evolution.ToString();
                List<mHero> heroList = GenericHelper.GetValue<string, object>(sortedWithHeroId, key) as List<mHero>;
                if (heroList != null)
                {
                    heroList.Add(hero);
                }
                else
                {
                    heroList = new List<mHero>();
                    heroList.Add(hero);
                    sortedWithHeroId.Add(key, heroList);
                }
            }
        }
    }

    /// <summary>
    /// Compares the hero's grade with the integer value of each key and appends the hero to the
    /// matching grade's list; break stops after the first match.
    /// </summary>
    private void AddHeroToDataStructure(mHero hero)
    {
        foreach (KeyValuePair<string, object> kv in allUserHeroesDataStructure)
        {
            if (GenericHelper.IntValue(kv.Key) == hero.Grade)
            {
                Dictionary<string, object> gradeObj = kv.Value as Dictionary<string, object>;
                List<mHero> list = GenericHelper.GetValue<string, object>(gradeObj, "list") as List<mHero>;
                list.Add(hero);
                break;
            }
        }
    }

    /// <summary>
    /// Sorts in place in descending order of Attack plus Defense, because hero2's sum is compared
    /// to hero1's. Example: sums of 120 and 90 put the 120 hero first. List.Sort is not stable, so
    /// heroes with equal sums may come out in any order.
    /// </summary>
    private void GetSortedListOnSumOfTwoValues(List<mHero> list)
    {
        list.Sort(delegate(mHero hero1, mHero hero2)
         {
            return (hero2.Attack+hero2.Defense).CompareTo(hero1.Attack+hero1.Defense);
         });

    }

    /* Feeder selector Screen method */
    public void FeederSelected(rFeederSelectorScreenCard feederCardRef)
    {
        // The first hero stands for the whole bucket, since every hero on a card shares the same
        // key.
        mHero hero = feederCardRef.feeders[0];
        string key = hero.HeroID.ToString() +"_" + hero.Exp.ToString() + "_" + hero.Evolution.ToString();
        List<mHero> existingList = GenericHelper.GetValue<string, object>(selectedFeederDictionary, key) as List<mHero>;
        if(existingList != null && existingList.Count > 0)
        {
            selectedFeederDictionary.Remove(key);
            Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCardRef, false, null);
            totalSelectedCount = totalSelectedCount - existingList.Count;
            Singleton<cFeederSelectorScreenView>.Instance.UpdateFeederSelectionView();
        }
        else
        {
            if(totalSelectedCount < 10)
            {
                // A card with several identical heroes opens cHeroSliderSelector, limited to the
                // room left under 10. Example: with 7 already chosen, maxLimit is 3.
                if(feederCardRef.feeders.Count > 1)
                {
                    int maxLimit = 10 - totalSelectedCount;
                    Singleton<cHeroSliderSelector>.Instance.Open(feederCardRef, maxLimit);
                }
                else
                {
                    // A single-hero card stores its one-element list, which adds exactly one to
                    // the total.
                    selectedFeederDictionary[key] = feederCardRef.feeders as object;
                    Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCardRef, true, null);
                    totalSelectedCount += 1;
                    Singleton<cFeederSelectorScreenView>.Instance.UpdateFeederSelectionView();
                }
            }
        }
    }

    /// <summary>
    /// Stores the chosen subset under the card's key, replacing any list already there, and shows
    /// "chosen/available" on the card, such as "2/5".
    /// </summary>
    public void MultipleFeederSelected(List<mHero> selectedFeederHeroList, int totalCount, rFeederSelectorScreenCard feederCardRef)
    {
        mHero hero = selectedFeederHeroList[0];
        string key = hero.HeroID.ToString() +"_" + hero.Exp.ToString() + "_" + hero.Evolution.ToString();
        selectedFeederDictionary[key] = selectedFeederHeroList as object;
        string countText = selectedFeederHeroList.Count.ToString() + "/" + totalCount.ToString();
        Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCardRef, true, countText);
        totalSelectedCount = totalSelectedCount + selectedFeederHeroList.Count;
        Singleton<cFeederSelectorScreenView>.Instance.UpdateFeederSelectionView();
    }

    public void FeederSelectionDone()
    {
        // This path closes only the view, so FeedersForEnhancementResetOrClosed from Close is not
        // called here.
        Singleton<cEnhancePanel>.Instance.FeedersForEnhancementSelected();
        Singleton<cFeederSelectorScreenView>.Instance.Close();
    }

    /// <summary>
    /// Data is cleared before the cards; the refresh inside ResetAllFeederCardSelection then reads
    /// the zero total.
    /// </summary>
    public void ResetFeederSelection()
    {
        selectedFeederDictionary.Clear();
        totalSelectedCount = 0;
        isReset = true;
        Singleton<cFeederSelectorScreenView>.Instance.ResetAllFeederCardSelection();
    }

    public void ShowHeroDetailBook(mHero hero)
    {
        Singleton<cHeroDetailView>.Instance.Open(hero);
    }

    /* Getters and setters */

    public List<mHero> DisplayableList 
    {
        get
        {
            return displayableList;
        }
    }

    /// <summary>
    /// Cost is base + rate × (target level × feeder count), rounded up, with both values read by
    /// key from EnhancementSettings. Example: base 100, rate 2, level 10 and 3 feeders give 100 + 2
    /// × 30 = 160.
    /// </summary>
    public int GetEnhancementCostValue()
    {
        int costVal = Mathf.CeilToInt( GenericHelper.GetInt("i3020", Singleton<cData>.Instance.GameData.EnhancementSettings) + GenericHelper.GetInt("i3021", Singleton<cData>.Instance.GameData.EnhancementSettings) * (heroToBeEnhanced.Level * totalSelectedCount) );
        return costVal;
    }
    
    public mHero HeroToBeEnhanced
    {
        get
        {
            return heroToBeEnhanced;
        }
    }

    public Dictionary<string, object> AllUserHeroesDataStructure
    {
        get
        {
            return allUserHeroesDataStructure;
        }
    }

    public Dictionary<string, object> SelectedFeederDictionary
    {
        get
        {
            return selectedFeederDictionary;
        }
    }

    public int TotalSelectedCount
    {
        get
        {
            return totalSelectedCount;
        }
    }
}
