/*
 * Starts market purchases. BeginPurchase routes an item by type to a starter that looks up the
 * catalogue entry in GameData and applies count limits and tutorial rules. The starter then calls
 * cMarketServer.DoPurchase, opens a quantity dialog whose callback comes back here, or hands an
 * iso object to cIso for placement. CanPurchase sorts affordability into three codes: gold on hand
 * is enough, gold plus bank coins is enough, or neither, in which case it also shows the
 * need-currency dialog. Vault results go through cVaultDialogView and return via PurchaseFromVault
 * or the FromVault callbacks, which pass VAULT_PURCHASE in place of PURCHASE.
 */
using UnityEngine;

public class cMarketPurchase : Singleton<cMarketPurchase>
{
	protected cMarketPurchase()
	{

	}
	//-----------------------------
	// constants for can purchase
	const int CAN_PURCHASE = 0;
	/// <summary>
	/// Results of CanPurchase: 0 means gold on hand is enough, 1 means bank coins are also needed,
	/// and 2 means the item cannot be afforded.
	/// </summary>
	const int CAN_PURCHASE_VAULT = 1;
	const int CAN_NOT_PURCHASE = 2;
	//-------------------------	
	public void BeginPurchase(int itemId, int ItemType)
	{
		// An item type with no matching branch does nothing.
		if (ItemType == (int)cIso.ItemType.BASE_BUILDINGS)
		{				
			PurchaseBaseBuilding(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.FARM_PLOT)
		{
			PurchaseFarmPlot(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.DEFENSE_BUILDINGS)
		{
			PurchaseDefenceBuilding(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.DECORS)
		{
			PurchaseDecores(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.GROUNDS)
		{
			PurchaseFloors(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.EXPANSIONS)
		{
			PurchaseExpansion(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.BOOSTS)
		{
			StartBoostPurchase(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.WEAPONS || ItemType == (int)cIso.ItemType.ARMORS)
		{
			StartWeaponPurchase(itemId,ItemType);
		}
		else if (ItemType == (int)cIso.ItemType.SOLDIERS)
		{
			StartSoldierPurchase(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.MOUNT)
		{
			StartVehiclePurchase(itemId);
		}
		else if (ItemType == (int)cIso.ItemType.HEROES)
		{
			StartHeroPurchase(itemId);
		}
	}
	//------------------
	public void StartHeroPurchase(int itemId)
	{
		// The hero is bought only while the owned count is below MaxCount. With MaxCount 3, owning
		// 2 starts the purchase and owning 3 does nothing.
		mHeroBase tHero = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, itemId.ToString());
		if (tHero.MaxCount > Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(itemId))
		{
			Singleton<cHeroPurchaseServer>.Instance.PurchaseHero(itemId);
		}
	}
	//-----------------------
	void PurchaseExpansion (int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.ExpansionItems)) as mIsoObjectExt;
		
		// MaxCount is checked only when above 0, so 0 means no limit. With MaxCount 1 and one
		// already owned, the method returns.
		if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
			return;

		int tCanPurchase = CanPurchase (item);
		if (tCanPurchase == CAN_PURCHASE)
		{
			// The market is closed and the loader shown before the server request.
			Singleton<cMarket>.Instance.CloseMarketMainDialog();
			Singleton<SNSLoader>.Instance.Show(false);
			Singleton<cMarketServer>.Instance.DoPurchase(item,cMarketServer.PURCHASE,1);
		}
		else if (tCanPurchase == CAN_PURCHASE_VAULT)
		{
			// The vault dialog receives PurchaseFromVault as its callback, and that method sends
			// expansions to the server with VAULT_PURCHASE.
			Singleton<cVaultDialogView>.Instance.Show(item,PurchaseFromVault);
		}
	}
	void StartBoostPurchase(int itemId)
	{
		// Boosts use the looked-up catalogue object itself. Only the CAN_PURCHASE result opens the
		// quantity dialog, which then calls PurchaseBoost with the chosen count.
		mIsoObjectExt item = (mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.BoostItems);

		int tCanPurchase = CanPurchase (item);
		if (tCanPurchase == CAN_PURCHASE)
		{
			Singleton<cMultiPurchaseDialog>.Instance.ShowBoostPurchaseDialog(item,PurchaseBoost);
		}
	}

	void StartWeaponPurchase(int itemId, int itemType)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		if (itemType == (int)cIso.ItemType.WEAPONS)
		{
			// modify for the tutorial, only one purchase is enabled during this .....special case
			if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			{
				// During the tutorial only the tutorial's weapon, at the PurchaseWeapon step, can
				// be bought. It is bought as a single unit without the quantity dialog.
				if (Singleton<cTutorialNew>.Instance.weaponItemId != itemId || 
				    Singleton<cTutorialNew>.Instance.tutorialStep != cTutorialNew.TUTORIAL_STEP.PurchaseWeapon)
					return;
				
				item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(Singleton<cTutorialNew>.Instance.weaponItemId.ToString(), Singleton<cData>.Instance.GameData.WeaponItems)) as mIsoObjectExt;
				Singleton<cTutorialNew>.Instance.WeaponSelected();
				PurchaseWeapons (item,1);
				return;
			}
			else
				item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.WeaponItems)) as mIsoObjectExt;
		}
		else
		{
			if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			{
				// During the tutorial armour is bought only at the PurchaseArmour step, as one
				// unit. Any other step returns without buying.
				if (Singleton<cTutorialNew>.Instance.tutorialStep == cTutorialNew.TUTORIAL_STEP.PurchaseArmour)
				{
					item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.ArmorItems)) as mIsoObjectExt;
					Singleton<cTutorialNew>.Instance.ArmourSelected();
					PurchaseWeapons (item,1);
				}
				return;
			}
			else
				item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.ArmorItems)) as mIsoObjectExt;
		}
		// Outside the tutorial, the chosen count comes back through PurchaseWeapons.
		Singleton<cMultiPurchaseDialog>.Instance.ShowWeaponPurchaseDialog(item,PurchaseWeapons);
	}
	//-------------------------------------------
	public void PurchaseWeapons(mIsoObjectExt item, int count)
	{
		// Coin prices are checked for the whole count. For example, 50 coins × 3 = 150 with 100
		// gold and 80 bank opens the bulk vault dialog (150 ≤ 180); with 20 bank the need-coins
		// dialog shows instead. Diamonds are checked only when Coins is 0 or less.
		if (item.Coins > 0)
		{
			if (item.Coins*count > Singleton<cData>.Instance.PlayerData.Gold)
			{
				if (item.Coins*count <= (Singleton<cData>.Instance.PlayerData.BankCoins + Singleton<cData>.Instance.PlayerData.Gold))
					Singleton<cVaultDialogView>.Instance.ShowBulkPurchase(item,count,PurchaseWeaponsFromVault);
				else
					Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
				return;
			}
		}
		else if (item.Diamonds > 0 && item.Diamonds*count > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			return;
		}
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cMarketServer>.Instance.DoPurchase(item,cMarketServer.PURCHASE,count);
	}

	public void SellWeapons(mIsoObjectExt item, int count)
	{
		// The inventory entry's InstanceId is copied onto the item, so the sale names a specific
		// owned instance.
		mIsoObjectExt tCurrItem = Singleton<cInventory>.Instance.GetNonIsoItemFromInventoryObjectsDict(item.ItemID,item.InstanceId);
		item.InstanceId = tCurrItem.InstanceId;
		Singleton<cMarketServer>.Instance.SellItem(item, count);
	}
	
	public void PurchaseWeaponsFromVault(mIsoObjectExt item, int count)
	{
		// The vault dialog calls this after the player accepts, so no balance check is repeated
		// here.
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cMarketServer>.Instance.DoPurchase(item,cMarketServer.VAULT_PURCHASE,count);
	}
	//----------------------------------
	void StartVehiclePurchase(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.VehicleItems)) as mIsoObjectExt;
		// modify for the tutorial, only one purchase is enabled during this .....special case
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			// During the tutorial only the tutorial's vehicle is bought, as one unit; any other
			// vehicle returns with no purchase.
			if (Singleton<cTutorialNew>.Instance.vehicleItemId == item.ItemID)
			{
				Singleton<cTutorialNew>.Instance.MountSelected();
				PurchaseVehicles (item,1);
			}
			return;
		}
		else
		{
			Singleton<cMultiPurchaseDialog>.Instance.ShowVehiclePurchaseDialog(item,PurchaseVehicles);
		}
	}

	public void PurchaseVehicles(mIsoObjectExt item, int count)
	{
		if (item.Coins > 0)
		{
			if (item.Coins*count > Singleton<cData>.Instance.PlayerData.Gold)
			{
				if (item.Coins*count <= (Singleton<cData>.Instance.PlayerData.BankCoins + Singleton<cData>.Instance.PlayerData.Gold))
					Singleton<cVaultDialogView>.Instance.ShowBulkPurchase(item,count,PurchaseVehiclesFromVault);
				else
					Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
				return;
			}
		}
		else if (item.Diamonds > 0 && item.Diamonds*count > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			return;
		}

		// The screen the purchase came from is closed: the VIP dialog if open, otherwise the quest
		// HUD if open and the vehicles view.
		if (Singleton<cVip>.Instance.isOpen)
		{
			Singleton<cVip>.Instance.CloseVipDlg();
		}
		else
		{
			if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
				Singleton<cHubHUD>.Instance.Close();
			
			Singleton<cVehicles>.Instance.PopAndClose();
		}
		
		if (Singleton<cStats>.Instance.isOpen && Singleton<cMarket>.Instance.isOpeningFromOutside)
		{
			Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.None;
			Singleton<cStats>.Instance.Close();
		}
			
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
		// OwnedCount carries the chosen count to cIso. This path makes no server call of its own.
		item.OwnedCount = count;
		BuyIsoItem(item);
	}

	public void PurchaseVehiclesFromVault(mIsoObjectExt item, int count)
	{
		// Closes the same screens as PurchaseVehicles except the VIP dialog, then places the item.
		Singleton<cVehicles>.Instance.PopAndClose();
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
	
		if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
			Singleton<cHubHUD>.Instance.Close();

		item.OwnedCount = count;
		BuyIsoItem(item);
	}
	//--------------------------------
	void StartSoldierPurchase(int itemId)
	{
		mIsoObjectExt item = Singleton<cData>.Instance.PlayerData.SoldierUnit;
		// The shared soldier unit's price is overwritten with the current SoldierPrice on each
		// start, so PurchaseSoldeirs and its vault path charge that price.
		item.Coins = Singleton<cData>.Instance.GameData.SoldierPrice;

		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.SoldierSelected();
			PurchaseSoldeirs (1);
			return;
		}
		
		Singleton<cBuySoldiersDlg>.Instance.ShowArmyPurchaseDialog(PurchaseSoldeirs);
	}
	
	public void PurchaseSoldeirs(int count)
	{
		// Same gold, bank and vault tiers as PurchaseWeapons, applied to SoldierUnit.Coins ×
		// count.
		if (Singleton<cData>.Instance.PlayerData.SoldierUnit.Coins*count > Singleton<cData>.Instance.PlayerData.Gold)
		{
			if (Singleton<cData>.Instance.PlayerData.SoldierUnit.Coins*count <= (Singleton<cData>.Instance.PlayerData.BankCoins + Singleton<cData>.Instance.PlayerData.Gold))
				Singleton<cVaultDialogView>.Instance.ShowBulkPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit,count,PurchaseSoldeirsFromVault);
			else
				Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg();
			return;
		}
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cMarketServer>.Instance.DoPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit,cMarketServer.PURCHASE,count);
	}
	
	public void PurchaseSoldeirsFromVault(mIsoObjectExt item, int count)
	{
		// Marks the purchase as vault-funded; OpenMenuDialog in cMarket resets this flag to 0.
		Singleton<cData>.Instance.GameData.PurchaseFromVault = 1;
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cMarketServer>.Instance.DoPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit,cMarketServer.VAULT_PURCHASE, count);
	}
	//-----------------------------
	public void PurchaseBoost(mIsoObjectExt item, int count)
	{
		// Only the diamond price is checked for boosts, for the full count. 10 diamonds × 5 with
		// 40 gems shows the need-diamonds dialog.
		if (item.Diamonds*count > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
			return;
		}
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cMarketServer>.Instance.DoPurchase(item,cMarketServer.PURCHASE,count);
	}
	//-----------------------------
	void PurchaseBaseBuilding(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.RealEstateItems)) as mIsoObjectExt;
		
		BeginIsoItemPurchase (item);
		// The tutorial is told the tent was selected whatever the result of BeginIsoItemPurchase.
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			Singleton<cTutorialNew>.Instance.InfantryTentSelected();
	}
	
	void PurchaseDefenceBuilding(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.DefenseItems)) as mIsoObjectExt;
		
		BeginIsoItemPurchase (item);
	}
	
	void PurchaseDecores(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.DecorItems)) as mIsoObjectExt;
		
		BeginIsoItemPurchase (item);
	}
	
	void PurchaseFloors(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.GroundsItems)) as mIsoObjectExt;
		
		BeginIsoItemPurchase (item);
	}
	
	void PurchaseFarmPlot(int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item = item.Clone((mIsoObjectExt)GenericHelper.GetObject(itemId.ToString(), Singleton<cData>.Instance.GameData.RealEstateItems)) as mIsoObjectExt;
		// Farm plots must stay under GameData.FarmPlotLimit, and BeginIsoItemPurchase then also
		// applies the item's MaxCount.
		if (Singleton<cData>.Instance.GameData.FarmPlotLimit <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
			return;
		
		BeginIsoItemPurchase (item);
	}
	
	void BeginIsoItemPurchase(mIsoObjectExt item)
	{
		// Same MaxCount rule as PurchaseExpansion: 0 means no limit.
		if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
			return;
		
		int tCanPurchase = CanPurchase (item);
		
		if (tCanPurchase == CAN_PURCHASE)
		{
			// With VIP open, both VIP and the market are closed. Otherwise the quest HUD (if open)
			// and the base dialog are closed before placement.
			if (Singleton<cVip>.Instance.isOpen)
			{
				Singleton<cVip>.Instance.CloseVipDlg();
				Singleton<cMarket>.Instance.CloseMarketMainDialog();
			}
			else
			{
				if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
					Singleton<cHubHUD>.Instance.Close();
				
				Singleton<cBase>.Instance.CloseBaseDlg();
			}

			BuyIsoItem(item);
		}
		else if (tCanPurchase == CAN_PURCHASE_VAULT)
		{
			Singleton<cVaultDialogView>.Instance.Show(item,PurchaseFromVault);
		}
	}
	
	/// <summary>
	/// Coins take precedence: a coin-priced item is judged on coins alone, and diamonds only when
	/// Coins is 0 or less. For example, 200 coins with 150 gold and 100 bank returns
	/// CAN_PURCHASE_VAULT. Returning CAN_NOT_PURCHASE also shows a need-currency dialog, passing
	/// shouldEnableHUDOnClose to it.
	/// </summary>
	public int CanPurchase(mIsoObjectExt item, bool shouldEnableHUDOnClose = false)
	{
		if (item.Coins > 0)
		{
			if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold)
			{
				if (item.Coins <= (Singleton<cData>.Instance.PlayerData.BankCoins  + Singleton<cData>.Instance.PlayerData.Gold))
				{
					return CAN_PURCHASE_VAULT;
				}
				Singleton<cNeedCurrency>.Instance.ShowNeedCoinsDlg(shouldEnableHUDOnClose);
				return CAN_NOT_PURCHASE;
			}
			return CAN_PURCHASE;
		}
		else if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(shouldEnableHUDOnClose);
			return CAN_NOT_PURCHASE;
		}
		return CAN_PURCHASE;
	}
	
	public void PurchaseFromVault(mIsoObjectExt item)
	{
		// Building, farm, defence, decor and ground items go straight to placement, with the base
		// dialog closed first when the market is open. Expansions go to the server with
		// VAULT_PURCHASE, and any other type does nothing.
		if (item.ItemType == (int)cIso.ItemType.BASE_BUILDINGS ||
		    item.ItemType == (int)cIso.ItemType.FARM_PLOT ||
		    item.ItemType == (int)cIso.ItemType.DEFENSE_BUILDINGS ||
		    item.ItemType == (int)cIso.ItemType.DECORS ||
		    item.ItemType == (int)cIso.ItemType.GROUNDS)
		{
			if (Singleton<cMarket>.Instance.isOpen)
			{
				Singleton<cBase>.Instance.CloseBaseDlg();
			}
			if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
				Singleton<cHubHUD>.Instance.Close();
			
			BuyIsoItem(item);
		}
		else if (item.ItemType == (int)cIso.ItemType.EXPANSIONS)
		{
			Singleton<cMarket>.Instance.CloseMarketMainDialog();
			Singleton<SNSLoader>.Instance.Show(false);
			Singleton<cMarketServer>.Instance.DoPurchase(item,cMarketServer.VAULT_PURCHASE,1);
		}		
	}
	
	void BuyIsoItem(mIsoObjectExt item)
	{
		// Every placement path here ends in cIso.addIsoObject with the prepared item.
		Singleton<cIso>.Instance.addIsoObject(item);
	}
}
