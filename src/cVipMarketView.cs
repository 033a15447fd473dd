/*
 * Builds and maintains the VIP market grid. Open shows the market view and starts LoadItems, which
 * sorts the VIP catalogue by unlock level and creates one cell per building or hero, filling in
 * its image, stats, lock, sold-out and owned states. Cells are laid out 260 units apart along the
 * grid. Close destroys every grid child, stops the coroutine and hides the view. RefreshItemsCosts
 * recolours price labels only when gold or gems have changed since the last load or refresh. All
 * UI references come from cVip's vipMarketRefs, which must be set before Open is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[AddComponentMenu("Scripts/Views/cVipMarketView")]
public class cVipMarketView : Singleton<cVipMarketView>
{
	/// <summary>
	/// Target box size, in UI units, that each item image is scaled to fit at the end of every loop
	/// pass.
	/// </summary>
	private const float BOX_X = 200f;
	private const float BOX_Y = 190F;
	public GameObject scroll;
	private GameObject baseCell;
	private Dictionary<string, object> itemsRefDict;
	/// <summary>
	/// Gold and gem totals captured at the last load or refresh. RefreshItemsCosts compares against
	/// them to skip work when nothing has changed.
	/// </summary>
	private int previousCoins;
	private int previousGems;

	/// <summary>
	/// Kept so that Close can stop a load that is still in progress.
	/// </summary>
	private Coroutine vipMarketCorroutine;

	protected cVipMarketView()
	{
	}

	public void Open()
	{
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.marketView, true);

		vipMarketCorroutine = StartCoroutine(LoadItems());
	}

	IEnumerator LoadItems()
	{
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;

		float posX = 0f;
		int unlockLevel = 0;
		int ownedCount = 0;
		int maxCount = 0;
		int gems = 0;

		scroll = Singleton<cVip>.Instance.vipMarketRefs.scroll.gameObject;
		ArrayList sortedList = GetSortVipItems();

		for (int i = 0; i < sortedList.Count; i++)
		{
			object listItem = sortedList[i];

			// The scroll position is reset while each of the first eight cells (i from 0 to 7) is
			// added.
			if(i <= 7)
			{
				ResetVIPMarketScroll();
			}

			// The first four cells (i from 0 to 3) are built in the same frame as Open. From the
			// fifth cell on, each cell waits one frame, which spreads instantiation across frames.
			if(i >= 4)
				yield return null;

			// The first cell loads the vipMarketItem prefab and wires its drag to the scroll view.
			// Each later cell clones the previous cell, so it inherits that wiring and any
			// component added to it, such as SNSUIButtonScale.
			if (baseCell == null)
			{
				baseCell = Instantiate(Resources.Load("vipMarketItem")) as GameObject;
				baseCell.GetComponent<UIDragScrollView>().scrollView = scroll.GetComponent<UIScrollView>();
			}
			else
			{
				baseCell = Instantiate(baseCell);
			}
			baseCell.name = "item";

			rVipMarketItem itemRefs = baseCell.GetComponent<rVipMarketItem>();
			baseCell.transform.parent = Singleton<cVip>.Instance.vipMarketRefs.grid.transform;
			baseCell.transform.localPosition = new Vector3(posX, 0f, 0f);
			baseCell.transform.localScale = Vector3.one;

			Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
			Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_TIER", itemRefs.unlockLevel);

			// An item that is not exactly an mIsoObjectExt is cast to mHeroBase; any other type
			// would throw InvalidCastException.
			if (listItem.GetType() == typeof(mIsoObjectExt))
			{
				mIsoObjectExt isoObject = (mIsoObjectExt)listItem;
				itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(isoObject, itemRefs.image);
				itemRefs.image.transform.localPosition = new Vector3(0, 45, 0);
				itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(isoObject.MultiLingualItemName, isoObject.ItemName);

				NGUITools.SetActive(itemRefs.attack, true);
				NGUITools.SetActive(itemRefs.defence, true);
				NGUITools.SetActive(itemRefs.heroCardBorder.gameObject, false);
				itemRefs.diamondsCount.text = isoObject.Diamonds.ToString();
				NGUITools.SetActive(itemRefs.diamonds, true);
				itemRefs.diamonds.transform.localPosition = new Vector3(-40, 22, 0);
                itemRefs.attack.transform.localPosition = new Vector3(-120f, -65.1f, 0);
				itemRefs.attackCount.text = isoObject.Attack > 0 ? isoObject.Attack.ToString() : "0";
				itemRefs.defenceCount.text = isoObject.Defense > 0 ? isoObject.Defense.ToString() : "0";
				
				// Defense, ornament and wall buildings show the army defence icon; every other
				// building type shows the building defence icon.
				if (isoObject.ItemType == (int)BuildingType.BUILDINGS_DEFENSE || isoObject.ItemType == (int)BuildingType.BUILDINGS_ORNAMENT || isoObject.ItemType == (int)BuildingType.BUILDINGS_WALLS)
				{
					NGUITools.SetActive(itemRefs.armyDefence, true);
					NGUITools.SetActive(itemRefs.buildingDefence, false);
				}
				else
				{
					NGUITools.SetActive(itemRefs.armyDefence, false);
					NGUITools.SetActive(itemRefs.buildingDefence, true);
				}

				unlockLevel = isoObject.UnlockLevel;
				Singleton<cInventory>.Instance.GetInventorytemCount(isoObject.ItemID, isoObject.ItemType, isoObject.InstanceId);
				itemRefs.ItemType = isoObject.ItemType;
				itemRefs.ItemId = isoObject.ItemID;
				maxCount = isoObject.MaxCount;
				gems = isoObject.Diamonds;
				ownedCount = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(isoObject.ItemID);
			}
			else
			{
				mHeroBase hero = (mHeroBase)listItem;
				itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetHeroImage(hero.HeroImageStage1, hero.IsDownloadedImage);
				itemRefs.image.transform.localPosition = new Vector3(0, 40, 0);
				itemRefs.image.uvRect = new Rect(0f, 0f, 1f, 1f);
				itemRefs.image.transform.localRotation = Quaternion.identity;
				itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(hero.LocalizedHeroNameDictionary, hero.HeroName);
				NGUITools.SetActive(itemRefs.diamonds, true);
				NGUITools.SetActive(itemRefs.attack, true);
				NGUITools.SetActive(itemRefs.armyDefence, true);
				NGUITools.SetActive(itemRefs.buildingDefence, false);
				itemRefs.diamondsCount.text = hero.Gems.ToString();
                itemRefs.attackCount.text = hero.BaseAttack.ToString();
                itemRefs.defenceCount.text = hero.BaseDefense.ToString();
                itemRefs.diamonds.transform.localPosition = new Vector3(-40, 22, 0);
                itemRefs.attack.transform.localPosition = new Vector3(-120f, -65.1f, 0);

                // For heroes, ownedCount is first read from ItemCounterDic and then replaced by
                // the VipHeroCountDictionary value, so only the second read is used below.
                unlockLevel = hero.UnlockLevel;
				ownedCount = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(hero.HeroID);
				itemRefs.ItemType = (int)BuildingType.HERO;
				itemRefs.ItemId = hero.HeroID;
				maxCount = hero.MaxCount;
				gems = hero.Gems;
				ownedCount = GenericHelper.GetInt(hero.HeroID, Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary);

				NGUITools.SetActive(itemRefs.heroCardBorder.gameObject, true);
				// BASE_COLORS is indexed by Grade - 1, so grade 1 maps to index 0 and Grade must
				// be at least 1.
				itemRefs.heroCardBorder.color = kAltarOfHeroes.BASE_COLORS[hero.Grade - 1];
			}

			// Items whose unlock level is above the player's VIP tier are dimmed to 0.6 alpha and
			// flagged as locked. For example, unlock level 5 at tier 3 shows the locked state with
			// the label "5".
			if (unlockLevel > Singleton<cData>.Instance.PlayerData.VipTier)
			{
				NGUITools.SetActive(itemRefs.lockedState, true);
				NGUITools.SetActive(itemRefs.unlockedState, false);
				itemRefs.unlockLevelCount.text = unlockLevel.ToString();

				itemRefs.image.alpha = 0.6f;
				itemRefs.isLocked = true;
			}
			else
			{
				itemRefs.isLocked = false;
				itemRefs.image.alpha = 1f;
				NGUITools.SetActive(itemRefs.lockedState, false);
				NGUITools.SetActive(itemRefs.unlockedState, true);
				
				// An item is sold out only when it has a positive cap that has been reached.
				// MaxCount 2 with 2 owned shows "sold" and locks the cell; MaxCount 0 means there
				// is no cap.
				if (maxCount > 0 && ownedCount >= maxCount)
				{
					NGUITools.SetActive(itemRefs.sold, true);
					itemRefs.isLocked = true;
				}
				else
				{
					NGUITools.SetActive(itemRefs.sold, false);
					itemRefs.isLocked = false;
				}

				if (ownedCount < 1)
				{
					NGUITools.SetActive(itemRefs.ownedItems, false);
				}
				else
				{
					NGUITools.SetActive(itemRefs.ownedItems, true);
					itemRefs.ownedCount.text = ownedCount.ToString();
				}
				// Only unlocked cells receive the press-scale component.
				itemRefs.gameObject.AddComponent<SNSUIButtonScale>();
			}

			// The gem price is coloured as unaffordable when it exceeds the player's gems, and
			// white otherwise; this check also runs for locked items.
			if (gems > Singleton<cData>.Instance.PlayerData.Gems)
			{
				GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
			}
			else
			{
				itemRefs.diamondsCount.color = Color.white;
			}

			// Only hero images are made pixel-perfect before scaling; building images keep the
			// size that GetUIImage gave them.
			if (listItem.GetType() != typeof(mIsoObjectExt))
				itemRefs.image.MakePixelPerfect();

			itemRefs.image.transform.localScale = Vector3.one * GenericHelper.GetImageScale(BOX_X, BOX_Y, itemRefs.image.width, itemRefs.image.height, true);
			posX += 260f;
		}
	}

	/// <summary>
	/// Collects the values of GameData.VipItems and sorts them in ascending order of unlock level
	/// using MyComparer. ArrayList.Sort is not stable, so items with equal levels may appear in any
	/// order.
	/// </summary>
	ArrayList GetSortVipItems(){
		ArrayList list = new ArrayList ();

		foreach(var item in Singleton<cData>.Instance.GameData.VipItems) {
			list.Add(item.Value);
		}
		
		IComparer myComparer = new MyComparer();
		list.Sort( myComparer );

		return list;
	}

	public void Close()
	{
		// Walks the grid children from the last index down to 0 and destroys every cell.
		for (int i = Singleton<cVip>.Instance.vipMarketRefs.grid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(Singleton<cVip>.Instance.vipMarketRefs.grid.transform.GetChild(i).gameObject);
		}

		StopCoroutine (vipMarketCorroutine);
		vipMarketCorroutine = null;

		scroll = null;
		// Clearing baseCell makes the next LoadItems start again from the prefab instead of
		// cloning a destroyed cell.
		baseCell = null;

		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.marketView, false);
	}

	public void RefreshItemsCosts()
	{
		// Returns early when neither gems nor gold has changed since the last snapshot.
		if(previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold)
		{
			return;
		}

		int coins = 0;
		int diamonds = 0;

		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;

		// Recolours the labels of rMarketItem components under the grid, parsing each price back
		// from its label text.
		foreach (rMarketItem rMarketItem in Singleton<cVip>.Instance.vipMarketRefs.grid.GetComponentsInChildren<rMarketItem>())
		{
			coins = GenericHelper.IntValue(rMarketItem.coinsCount.text);
			diamonds = GenericHelper.IntValue(rMarketItem.diamondsCount.text);

			// Coins are flagged only when the price exceeds both the player's gold and bank coins.
			// For example, a price of 500 with 300 gold and 600 bank coins stays white.
			if (coins > 0 && coins > Singleton<cData>.Instance.PlayerData.Gold && coins > Singleton<cData>.Instance.PlayerData.BankCoins)
			{
				GenericHelper.SetLessCurrencyTextColor(rMarketItem.coinsCount);
			}
			else
			{
				rMarketItem.coinsCount.color = Color.white;
			}

			if (diamonds > 0 && diamonds > Singleton<cData>.Instance.PlayerData.Gems)
			{
				GenericHelper.SetLessCurrencyTextColor(rMarketItem.diamondsCount);
			}
			else
			{
				rMarketItem.diamondsCount.color = Color.white;
			}
		}
	}

	private void ResetVIPMarketScroll()
	{
		Singleton<cVip> .Instance.vipMarketRefs.scroll.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
	}


	/// <summary>
	/// Orders two catalogue entries by their UnlockLevel. Each entry is read as mIsoObjectExt or
	/// mHeroBase, and the two ints are compared through CaseInsensitiveComparer, which falls back
	/// to the default comparison for non-strings, so lower levels sort first.
	/// </summary>
	public class MyComparer : IComparer {
		int IComparer.Compare( object x, object y )  {
			int itemXLevel = 0;
			int itemYLevel = 0;
			
			if (x.GetType() == typeof(mIsoObjectExt)) {
				itemXLevel = ((mIsoObjectExt)x).UnlockLevel;
			} else {
				itemXLevel = ((mHeroBase)x).UnlockLevel;
			}
			
			if (y.GetType() == typeof(mIsoObjectExt)) {
				itemYLevel = ((mIsoObjectExt)y).UnlockLevel;
			} else {
				itemYLevel = ((mHeroBase)y).UnlockLevel;
			}
					
			return( (new CaseInsensitiveComparer()).Compare( itemXLevel, itemYLevel ) );

		}
	}

}
