/*
 * Represents one event prize, decoded by a type code from a server dictionary. Which read-only
 * property gets filled depends on that code.
 */
using UnityEngine;
using System.Collections.Generic;

public class mEventPrize {

	#region Member variables
	private int prizeType;
	private mIsoObjectExt prizeItem;
	private mHeroBase prizeHero;
	private int count;
	#endregion
	
	#region Member Properties
	public int PrizeType {
		get {
			return prizeType;
		}
	}
	
	public mIsoObjectExt PrizeItem {
		get {
			return prizeItem;
		}
	}
	
	public mHeroBase PrizeHero {
		get {
			return prizeHero;
		}
	}

	public int Count {
		get {
			return count;
		}
	}
	#endregion
	
	#region Constructors	
	public mEventPrize (Dictionary<string, object> eventPrize)
	{
		// Type 3 builds a catalog item from the live catalog, type 4 looks up a hero base by id,
		// and types 1 and 2 read only a count. Any other code leaves every member except PrizeType
		// at its default of null or 0. The i57 id string serves as the catalog key and, parsed by
		// IntValue, as the item id.
		prizeType = GenericHelper.GetInt ("i727", eventPrize);
		if (prizeType == 3) {
			string itemIdString = GenericHelper.GetString("i57", eventPrize);
			Dictionary<string, object> catalogItemDictionary = GenericHelper.GetDictionary(itemIdString, Singleton<cData>.Instance.GameData.LiveCatalogDictionary);
			prizeItem = new mIsoObjectExt (catalogItemDictionary, GenericHelper.IntValue(itemIdString));
		} else if (prizeType == 4) {
			string heroId = GenericHelper.GetString ("i57", eventPrize);
			prizeHero = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroId);
		} else if(prizeType == 1 || prizeType == 2) {
			count = GenericHelper.GetInt("i67", eventPrize);
		}
	}
	#endregion
}
