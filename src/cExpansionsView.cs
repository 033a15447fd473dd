/*
 * Builds and refreshes the boost list in the expansion market dialog. OpenExpansionDlg shows the
 * blocker and dialog, fills the gold, gem and army labels from player data, then calls LoadBoosts.
 * LoadBoosts creates one "marketExpansionItem" row per eligible boost under the shared grid, and
 * SetBoostItemData fills each row as locked or unlocked. CloseTab destroys every grid child, so
 * ReloadBoosts runs CloseTab before LoadBoosts to keep rows from piling up. LoadBoosts also
 * records the current gold and gems, and RefreshItemsCosts recolours prices only after one of
 * those balances has changed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class cExpansionsView : Singleton<cExpansionsView>
{

	/// <summary>
	/// Protected, so the instance is reached through the Singleton base and not built with new.
	/// </summary>
	protected cExpansionsView ()
	{
	}

	//-----------------------------------

	// enumeration for current market placeholder
	public enum CurrentTab
	{
		/// <summary>
		/// Tab values; in this class only CloseTab assigns currentTab, and it sets None.
		/// </summary>
		None = 0, 
		boosts = 1, 
		expansions = 2
	}
		
	//-------------------------------
	public CurrentTab currentTab = CurrentTab.None;
			
	/// <summary>
	/// Gold and gem balances as of the last LoadBoosts or price recolour. RefreshItemsCosts returns
	/// at once while both still equal the player's current balances.
	/// </summary>
	private int previousCoins;
	private int previousGems;

	//-------------------------------
	void Initialize()
	{
		// Runs on every OpenExpansionDlg after SelectTab, so the boosts tab label is set from
		// "KEY_POTIONS" each time the dialog opens.
		Singleton<cLocale>.Instance.SetLabelString("KEY_POTIONS", Singleton<cExpansions>.Instance.expansionMarketRef.boostsTabLabel);   
	}
	//----------------------------------------
	public void OpenExpansionDlg()
	{		
		// The menu blocker is enabled together with the dialog; CloseExpansionDlg and
		// DisableExpansionView turn it off a frame later.
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker,true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu,true);
		Singleton<cExpansions>.Instance.SelectTab();
		Initialize ();
		// Same labels that RefreshLabels sets, but without the cost recolour, because LoadBoosts
		// below takes a fresh balance snapshot and colours diamond prices as it builds each row.
		Singleton<cExpansions>.Instance.expansionMarketRef.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.armyLabel.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		LoadBoosts();
		// Set last, once the rows exist, to record that the expansions market is the current UI.
		Singleton<cData>.Instance.GameData.currentUI = mGameData.UI.expansionsMarket;
	}
	//-----------------
	public void RefreshLabels()
	{
		Singleton<cExpansions>.Instance.expansionMarketRef.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.armyLabel.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		// Recolours prices only when gold or gems differ from the snapshot; an unchanged balance
		// leaves the colours alone.
		RefreshItemsCosts();
	}
	//---------------------------
	public void CloseExpansionDlg()
	{
		// Rows are destroyed first, then the dialog is hidden and the main market dialog is
		// closed.
		CloseTab();
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu,false);
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
	}
	//------------------------------
	public void CloseTab()
	{
		// Destroys each grid child, walking from the last index to the first. Unity's Destroy
		// takes effect later in the frame, so the children remain until then.
		for(int i=Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.childCount-1; i>=0; i--)
		{
			Destroy(Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.GetChild(i).gameObject);
		}
		currentTab = CurrentTab.None;
	}
	//------------------
	public void LoadBoosts()
	{
		// Snapshot taken before any row is built, so the colours chosen below match these
		// balances.
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		// The panel is moved to x −260 and its clip offset to x +260, opposite amounts as in NGUI
		// scrolling, to return the list to its starting scroll position. The 260 cell width spaces
		// each row by that step.
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.transform.localPosition = new Vector3(-260, -20, 0);
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.clipOffset = new Vector2(260, 0);
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.cellWidth = 260;
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.localPosition = new Vector3(0,0,0);
		
		// Each value is cast to mIsoObjectExt; an entry of another type would throw here.
		foreach (var pair in Singleton<cData>.Instance.GameData.BoostItems)
		{
			rMarketItem item = null;
			mIsoObjectExt tObj = (mIsoObjectExt)pair.Value;
			
			// Rows are skipped for VIP boosts, for boosts with IsVisible equal to 0, and (below)
			// for the SUPERBOOST item.
			if (tObj.IsVip || tObj.IsVisible == 0)
			{
				continue;
			}		
			if (tObj.ItemID == (int)cIso.ItemIDs.SUPERBOOST)
			{
				continue;	
			}

			// The prefab is loaded from Resources and instantiated once per boost shown.
			GameObject expansionItem = Instantiate(Resources.Load("marketExpansionItem")) as GameObject;
			item = expansionItem.GetComponent<rMarketItem>();
			item.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(tObj,item.image);
			item.image.MakePixelPerfect();
			item.ItemId = tObj.ItemID;
			item.ItemType = tObj.ItemType;
			// Assigning transform.parent keeps the world transform, so local scale and position
			// are reset to the grid's frame below. MakePixelPerfect is then run a second time at
			// the new scale.
			expansionItem.transform.parent = Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform;
			expansionItem.transform.localScale = new Vector3(1,1,1);
			expansionItem.transform.localPosition = new Vector3(0,0,0);
			item.image.MakePixelPerfect();
			SetBoostItemData(item,tObj);
		}
		// Asks the grid to lay out the new rows on its next update, not at once.
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.repositionNow = true;
	}
	//----------------/
	void SetBoostItemData(rMarketItem itemRefs, mIsoObjectExt item)
	{
		// Name and short description are each looked up from the item's multilingual field, with
		// the plain field also passed.
		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName,item.ItemName);
		itemRefs.description.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualShortDesc,item.ShortDesc);
		
		// Locked while the player's level is below UnlockLevel. For example, at level 4 an item
		// with UnlockLevel 5 shows "5", has isLocked set and is drawn at alpha 0.6. At level 5 the
		// same item is unlocked.
		if(Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel)
		{	
			NGUITools.SetActive(itemRefs.unlockedState,false);
			NGUITools.SetActive(itemRefs.lockedState,true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
			//Set the unlock level text
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL",itemRefs.unlockLevel);
			itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString();
			itemRefs.isLocked = true;
			itemRefs.image.alpha = 0.6f;							
		}
		else
		{
			itemRefs.image.alpha = 1;
			NGUITools.SetActive(itemRefs.unlockedState,true);
			NGUITools.SetActive(itemRefs.lockedState,false);
			// Coins, diamonds and owned badges start hidden; the branches below turn on only the
			// ones that apply.
			NGUITools.SetActive(itemRefs.coins,false);
			NGUITools.SetActive(itemRefs.diamonds,false);
			NGUITools.SetActive(itemRefs.ownedItems, false);
			itemRefs.isLocked = false;
			// Fills the FMT_QUANTITY placeholder of "KEY_PACK_OF_QTY"; a BoostCount of 3 passes
			// "3".
			Dictionary<string,string> tParams = new Dictionary<string, string>();
			tParams.Add("FMT_QUANTITY",item.BoostCount.ToString());
			itemRefs.boostCount.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_PACK_OF_QTY",tParams);
			Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED",itemRefs.ownedText);
			
			// set owned boost count of regrowth boost
			if (item.BoostCode == (int)cIso.BoostType.REGROWTH_BOOST && Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount > 0)
			{
				// The owned badge shows only for the regrowth, energy or stamina boost codes, and
				// only when that boost's owned count is above zero.
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount.ToString();
			}
			// set owned boost count of energy boost
			else if (item.BoostCode == (int)cIso.BoostType.ENERGY_BOOST && Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount > 0)
			{
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount.ToString();
			}
			// set owned boost count of stamina boost
			else if (item.BoostCode == (int)cIso.BoostType.STAMINA_BOOST && Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount > 0)
			{
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount.ToString();
			}

			// A coin price takes precedence; the diamond price shows only when Coins is 0 or less.
			// For example, Diamonds 20 with 15 gems gets the short-currency colour, and with 20
			// gems it stays white.
			if (item.Coins > 0)
			{
				NGUITools.SetActive(itemRefs.coins,true);
				itemRefs.coinsCount.text = item.Coins.ToString();
			}
			else if (item.Diamonds > 0)
			{
				NGUITools.SetActive(itemRefs.diamonds,true);
				itemRefs.diamondsCount.text = item.Diamonds.ToString();
				if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
					GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
				else
					itemRefs.diamondsCount.color = Color.white;
			}
		}
	}
	//------------------
	public void DisableExpansionView ()
	{
		// Hides the dialog but keeps its rows and the market state, so EnableExpansionView can
		// show it again unchanged.
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu,false);
	}
	//------------------
	public void EnableExpansionView()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker,true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu,true);
	}
	
	//------------------
	public void ReloadBoosts ()
	{
		// Old rows are removed before new ones are added, so each boost appears once per build.
		CloseTab();
		LoadBoosts ();
	}
	//-------------------------
	private void RefreshItemsCosts()
	{
		// Both balances match the last snapshot, so every price colour still holds.
		if (previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold)
			return;
		
		int tCoins = 0;
		int tDiamonds = 0;
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		
		// Prices are read back from the label text that SetBoostItemData wrote. Without
		// includeInactive, GetComponentsInChildren returns only active rows.
		foreach (rMarketItem temp in Singleton<cExpansions>.Instance.expansionMarketRef.grid.GetComponentsInChildren<rMarketItem>())
		{
			tCoins = GenericHelper.IntValue(temp.coinsCount.text);
			tDiamonds = GenericHelper.IntValue(temp.diamondsCount.text);
			// A coin price is marked short only when it exceeds gold and also exceeds bank coins,
			// each taken separately. For example, price 100 with gold 60 and bank 80 stays white.
			if (tCoins > 0 && (tCoins > Singleton<cData>.Instance.PlayerData.Gold && tCoins > Singleton<cData>.Instance.PlayerData.BankCoins))
				GenericHelper.SetLessCurrencyTextColor(temp.coinsCount);
			else
				temp.coinsCount.color = Color.white;

			// A diamond price is marked short only when it exceeds the current gem balance.
			if (tDiamonds > 0 && tDiamonds > Singleton<cData>.Instance.PlayerData.Gems)
				GenericHelper.SetLessCurrencyTextColor(temp.diamondsCount);
			else
				temp.diamondsCount.color = Color.white;
		}
	}
}
