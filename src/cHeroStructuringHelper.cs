/*
 * Gathers the player's heroes for a selector dialog, grouped by rarity. LoadPlayerAllHeroesData
 * rebuilds a shared static structure holding five rarity groups, adds heroes that pass the filter
 * for the dialog type into their grade's group, then sorts each group and buckets identical
 * heroes. Each group is a dictionary with "list", "sortedHeroDictionary", "name" and "champions"
 * entries, keyed by the rarity's integer value as a string. A dialog type that matches no filter
 * yields five empty groups.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class cHeroStructuringHelper {

	#region Variables
		/// <summary>
		/// Shared across calls; each load replaces it, and the previous instance is cleared first.
		/// </summary>
		private static Dictionary < string, object > allUserHeroesDataStructure = null;
		private static string selectorType;
	#endregion

	#region Methods

		// Returns the heroes owned by a player.
		public static Dictionary < string, object > LoadPlayerAllHeroesData ( string dialogType ) {
			selectorType = dialogType;

			// Clearing empties the dictionary a previous caller received, so callers should not
			// keep an earlier result across loads.
			if ( allUserHeroesDataStructure != null && allUserHeroesDataStructure.Count > 0 ) {
				allUserHeroesDataStructure.Clear ();
			}

			allUserHeroesDataStructure = new Dictionary < string, object > ();

			MakeAllUserHeroDataStructure ();

			// With no heroes, sorting is skipped and the five empty groups are returned.
			if ( Singleton < cData >.Instance.PlayerData.HeroDictionary.Count > 0 ) {

				foreach ( KeyValuePair < string, mHero > item in Singleton < cData >.Instance.PlayerData.HeroDictionary ) {

                    if (selectorType == "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT") {
						AddHeroToDataStructure ( item.Value );
					}
					else if ( selectorType == "HERO_SELECTOR_FOR_ENHANCE_HERO" ) {
						mHero hero = item.Value;

						// Enhancement excludes heroes already at their max level.
						if ( hero.Level == hero.GetMaxLevel () ) {
								continue;
						}
						AddHeroToDataStructure ( item.Value );
					}
					else if ( dialogType == "HERO_SELECTOR_FOR_EVOLVE_HERO" ) {
						mHero heroSource = item.Value;
						// Evolution 4 is treated as the cap, so capped heroes are never offered
						// for evolution.
						if ( heroSource.Evolution == 4 )	// Max Evolution
							continue;
						// A hero qualifies only if another instance with the same HeroID and a
						// non-capped evolution exists. Two instances of one HeroID at evolution 2
						// are both added; a lone instance is not; an instance at 2 whose only twin
						// is at 4 is not.
						foreach ( KeyValuePair < string, mHero > item1 in Singleton < cData >.Instance.PlayerData.HeroDictionary ) {
							mHero heroTarget = item1.Value;
							if ( heroTarget.Evolution == 4 )	// Max Evolution
								continue;
							else if ( heroSource.HeroID == heroTarget.HeroID && heroSource.HeroInstanceID.Equals ( heroTarget.HeroInstanceID ) == false ) {
								AddHeroToDataStructure ( item.Value );
								break;
							}
						}
					}
				}

				SortAllUserHeroDataStructure ();
			}

			return allUserHeroesDataStructure;
		}
		
        // Create the structure for both User owned heroes
		private static void MakeAllUserHeroDataStructure () {
			// Each of the five groups gets its own fresh lists and dictionaries, so no group
			// shares a collection with another. Groups are added in order Legendary, Epic, Rare,
			// Uncommon, Common; "champions" is left empty.
			List < mHero > normalHeroList = new List < mHero > ();

			Dictionary < string, object > normalHeroDictionary = new Dictionary < string, object > ();
			Dictionary < string, object > normalHeroData = new Dictionary < string, object > ();

			// Dummy List
			List < mHero > normalDummyHeroList = new List < mHero > ();
			
			normalHeroData.Add ( "list", normalHeroList );
			normalHeroData.Add ( "sortedHeroDictionary", normalHeroDictionary );
			normalHeroData.Add ( "name", "KEY_LEGENDARY" );
			normalHeroData.Add ( "champions", normalDummyHeroList );
			
			// Key is the enum's integer value as a string; AddHeroToDataStructure parses it back
			// to match hero.Grade.
			allUserHeroesDataStructure.Add ( (( int ) ( RarityLevel.Legendary )).ToString (), normalHeroData );

			normalHeroList = new List < mHero > ();

			normalHeroDictionary = new Dictionary < string, object > ();
			normalHeroData = new Dictionary < string, object > ();

			// Dummy List
			normalDummyHeroList = new List < mHero > ();
			
			normalHeroData.Add ( "list", normalHeroList );
			normalHeroData.Add ( "sortedHeroDictionary", normalHeroDictionary );
			normalHeroData.Add ( "name", "KEY_EPIC" );
			normalHeroData.Add ( "champions", normalDummyHeroList );
			
			allUserHeroesDataStructure.Add ( (( int ) ( RarityLevel.Epic )).ToString (), normalHeroData );

			normalHeroList = new List < mHero > ();

			normalHeroDictionary = new Dictionary < string, object > ();
			normalHeroData = new Dictionary < string, object > ();

			// Dummy List
			normalDummyHeroList = new List < mHero > ();
			
			normalHeroData.Add ( "list", normalHeroList );
			normalHeroData.Add ( "sortedHeroDictionary", normalHeroDictionary );
			normalHeroData.Add ( "name", "KEY_RARE" );
			normalHeroData.Add ( "champions", normalDummyHeroList );
			
			allUserHeroesDataStructure.Add ( (( int ) ( RarityLevel.Rare )).ToString (), normalHeroData );

			normalHeroList = new List < mHero > ();

			normalHeroDictionary = new Dictionary < string, object > ();
			normalHeroData = new Dictionary < string, object > ();

			// Dummy List
			normalDummyHeroList = new List < mHero > ();
			
			normalHeroData.Add ( "list", normalHeroList );
			normalHeroData.Add ( "sortedHeroDictionary", normalHeroDictionary );
			normalHeroData.Add ( "name", "KEY_UNCOMMON" );
			normalHeroData.Add ( "champions", normalDummyHeroList );
			
			allUserHeroesDataStructure.Add ( (( int ) ( RarityLevel.Uncommon )).ToString (), normalHeroData );

			normalHeroList = new List < mHero > ();

			normalHeroDictionary = new Dictionary < string, object > ();
			normalHeroData = new Dictionary < string, object > ();

			// Dummy List
			normalDummyHeroList = new List < mHero > ();
			
			normalHeroData.Add ( "list", normalHeroList );
			normalHeroData.Add ( "sortedHeroDictionary", normalHeroDictionary );
			normalHeroData.Add ( "name", "KEY_COMMON" );
			normalHeroData.Add ( "champions", normalDummyHeroList );
			
			allUserHeroesDataStructure.Add ( (( int ) ( RarityLevel.Common )).ToString (), normalHeroData );
		}

		// sort the dictionary based on the keys.
		private static void SortAllUserHeroDataStructure () {

			foreach ( KeyValuePair < string, object > item in allUserHeroesDataStructure ) {
				Dictionary < string, object > heroDataDictionary = item.Value as Dictionary < string, object >;

				// The list is sorted in place before bucketing, so each bucket receives heroes in
				// descending attack-plus-defense order.
				List < mHero > allUserHeros = GenericHelper.GetValue ( heroDataDictionary, "list" ) as List < mHero >;

				// sort the heroes on the basis of the addition of two attributes. (attack & defence)
				GetSortedListOnSumOfTwoValues ( allUserHeros );

				Dictionary < string, object > sortedHeroDictionary = GenericHelper.GetValue ( heroDataDictionary, "sortedHeroDictionary" ) as Dictionary < string, object >;

				foreach ( mHero hero in allUserHeros ) {
					string heroKeyForStringSortingPurpose = string.Empty;
					if ( hero.IsChampion ) {
						// Heroes sharing HeroID, Exp and Evolution fall in one bucket; champions
						// also add ChampionType, so a champion never shares a bucket with a
						// non-champion. HeroID 101, Exp 500, Evolution 2 gives "101_500_2".
						heroKeyForStringSortingPurpose = hero.HeroID + "_" + hero.Exp + "_" + hero.Evolution + "_" + hero.ChampionType;
					}
					else {
						heroKeyForStringSortingPurpose = hero.HeroID + "_" + hero.Exp + "_" + hero.Evolution;
					}

					// A missing key yields null, which starts a new bucket below.
					List < mHero > heroList = GenericHelper.GetValue ( sortedHeroDictionary, heroKeyForStringSortingPurpose ) as List < mHero >;

					if ( heroList != null ) {
						heroList.Add ( hero );
					}
					else {
						heroList = new List < mHero > ();
						heroList.Add ( hero );
						sortedHeroDictionary.Add ( heroKeyForStringSortingPurpose, heroList );
					}
				}
			}
		}

		// Adds the hero to the list of its grade.
		private static void AddHeroToDataStructure ( mHero hero ) {
			foreach ( KeyValuePair < string, object > item in allUserHeroesDataStructure ) {
				// Compares the group key's integer with the hero's grade; a hero whose grade
				// matches no group is not added.
				if ( GenericHelper.IntValue ( item.Key ) == hero.Grade ) {
					Dictionary < string, object > grade = item.Value as Dictionary < string, object >;
					
					List < mHero > allUserHeros = GenericHelper.GetValue ( grade, "list" ) as List < mHero >;

					allUserHeros.Add ( hero );
					break;
				}
			}
		}
        
        // sort the list descending by the sum of attack and defense
		private static void GetSortedListOnSumOfTwoValues ( List < mHero > list ) {
			list.Sort ( delegate ( mHero A, mHero B ) {
				// Comparing B to A reverses the order, giving descending totals: A at 30+20=50 and
				// B at 40+15=55 puts B first. List.Sort is unstable, so equal totals may appear in
				// any order.
				return ( B.Attack + B.Defense ).CompareTo ( ( A.Attack + A.Defense ) );
			} );
		}
        #endregion

}
